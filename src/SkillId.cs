/// <summary>
/// Active skills by active skill table id (ActiveEffectController switches on these); id 10,
/// time travel, is handled apart.
/// </summary>
public enum SkillId
{
    ShadowAttack = 0,
    HilltopMiracle = 1,
    WeakPoint = 2,
    GoldMagnet = 3,
    RapidFire = 4,
    Miracle = 5,
    Abjuration = 6,
    MonsterGoldIncrease = 7,
    HeroicLeap = 8,
    Energize = 9
}
