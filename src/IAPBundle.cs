/// <summary>
/// Describes an in-app purchase bundle: premium and two bonus amounts, store product id and display
/// price.
/// </summary>
public class IAPBundle
{
    public int Id { get; set; }

    public int PremiumValue { get; set; }

    public int BonusValue1 { get; set; }

    public int BonusValue2 { get; set; }

    public string ProductId{ get; set; }

    public string DisplayPrice { get; set; }

}
