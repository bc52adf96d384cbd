/// <summary>
/// How a shop item is paid, parsed from the store table's Currency text.
/// </summary>
public enum ShopCurrency
{
    /// <summary>
    /// ShopCell shows value 0 with the gold unit, so the gem-priced items must not be 0.
    /// </summary>
    Gold,
    Gem,
    Real,
    Video
}
