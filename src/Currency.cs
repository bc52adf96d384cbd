/// <summary>
/// Currencies and price units. The value indexes CoinController.CurrencyIcons,
/// CurrencyAnimation's arrays and MenuInfoUpdater's icons (Coin first), and the name is the unit
/// sprite's name and the table text it is parsed from.
/// </summary>
public enum Currency
{
    Coin,
    Gem,
    Key,
    TournamentPoint,
    BlueCoin,
    PremiumCoin,
    Gold,
    Timer,
    /// <summary>
    /// No currency; CoinEffect starts with it so its first SetType always runs.
    /// </summary>
    NA
}
