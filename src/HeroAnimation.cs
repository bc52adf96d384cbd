/// <summary>
/// Steps of the hero animation state machines (AutoAnimationHandler and its subclasses).
/// </summary>
public enum HeroAnimation
{
    Idle,
    Ready,
    Attack,
    HitPoint,
    UniqueSkill,
    Skill,
    JumpAttack,
    Dead,
    DeadIdle
}
