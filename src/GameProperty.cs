/// <summary>
/// The value an effect changes (DataCenter.UpdateData), parsed by name, ignoring case, from the
/// tables' AffectedType and Effect columns; an unknown name becomes RealTime.
/// </summary>
public enum GameProperty
{
    RealTime,
    AllDamage,
    HeroDamage,
    HeroesDamage,
    TotalDPS,
    TapDamage,
    DamageOnBoss,
    WeakPoint,
    WeakPointDamage,
    CriticalDamage,
    CriticalChance,
    GoldAmount,
    BossGoldAmount,
    ChestGoldAmount,
    ChestChance,
    ActiveSkill,
    StageMonster,
    BossLife,
    UpgradeCost
}
