/// <summary>
/// Describes one shop offer: display text, currency and price, consumable flag, reward values,
/// store product id, promotion tag and sort order.
/// </summary>
public class ShopItemData
{
    public int Id { get; set; }

    public string Name { get; set; }
    
    public string IconName { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Write-only. Parses the currency name case-insensitively into CurrencyType, and any unknown
    /// or null name falls back to ShopCurrency.Gem.
    /// </summary>
    public string Currency
    {
        set
        {
            try
            {
                CurrencyType = (ShopCurrency)System.Enum.Parse(typeof(ShopCurrency), value, true);
            }
            catch (System.ArgumentException)
            {
                CurrencyType = ShopCurrency.Gem;
            }
        }
    }

    public ShopCurrency CurrencyType { get; private set; }
    public int Price { get; set; }
    public string DisplayPrice { get; set; }
    
    public bool IsConsumable { get; set; }

    public float Value { get; set; }

    public float ExtraValue { get; set; }

    public float ExtraValue2 { get; set; }

    public int FillVariable { get; set; }

    public string ProductId{ get; set; }

    public string PromotionTag { get; set; }

    public int SortingOrder { get; set; }
}
