/// <summary>
/// Icons put before currency amounts in text (DataCenter.GetCurrency): sprite tags of the text's
/// sprite sheet, in Currency order.
/// </summary>
public static class Configuration
{
    public const string MainCurrencyIcon = "<sprite=0>";
    public const string PremiumCurrencyIcon = "<sprite=1>";
    public const string RelicsIcon = "<sprite=2>";
    public const string TournamentPointIcon = "<sprite=3>";
}
