/// <summary>
/// Enemy animation states; each name is the Spine clip that EnemyAnimationHandler plays.
/// </summary>
public enum EnemyAnimations
{
    born,
    idle,
    hurt,
    die
}
