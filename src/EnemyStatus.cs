/// <summary>
/// State of the current enemy: Enemy.SetEnemy makes it Alive, a kill Dead, a paused boss Idle.
/// </summary>
public enum EnemyStatus
{
    Alive,
    Dead,
    Idle,
    // ActionController.PauseBossChallenge (leaving or failing a boss fight) asks for Boss, and a
    // boss in its fight is Alive.
    Boss = Alive
}
