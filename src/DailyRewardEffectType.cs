/// <summary>
/// What a daily reward gives, parsed by name, ignoring case, from the daily reward table; an
/// unknown name becomes None.
/// </summary>
public enum DailyRewardEffectType
{
    None,
    Gem,
    Relic,
    StageMonster,
    TotalDPS
}
