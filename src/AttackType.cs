/// <summary>
/// Kind of a hit, passed from the attack to DataCenter's damage and to the hit effects.
/// </summary>
public enum AttackType
{
    Normal,
    Critical,
    WeakPoint,
    WeakPointCritical,
    Advance,
    ActiveSkill,
    Heroes
}
