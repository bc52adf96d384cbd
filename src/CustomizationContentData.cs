/*
 * Holds one customization item's row: what it belongs to (hero, category, set), how it looks, its
 * gameplay effect and its price. Two write-only string properties, EffectType and CurrencyType,
 * turn text into the enum-typed Effect and PriceCurrency, whose setters are private, so these
 * strings are the only way to set them. CustomizationPart reads the rest to fill its card.
 */
using CalviNor;

public class CustomizationContentData
{
    public string Mark { get; set; }
    public int HeroId { get; set; }
    public bool LongDistanceVersion { get; set; }
    public string PathEffectName { get; set; }
    public string ExplosionName { get; set; }
    public int SaveCode { get; set; }
    public string Name { get; set; }
    public string Catergory { get; set; }
    public string WeaponSystem { get; set; }
    public bool Default { get; set; }
    public string Icon { get; set; }
    public int Order { get; set; }
    public int SetID { get; set; }
    public string EffectType
    {
        set
        {
            try
            {
                // Parsing ignores case, so "alldamage" and "AllDamage" give the same value; a
                // null, empty or unknown name lands in the catch, is logged and falls back to
                // AllDamage.
                Effect = (GameProperty)System.Enum.Parse(typeof(GameProperty),
                                                                value,
                                                                true);
            }
            catch (System.ArgumentException)
            {
                Debug.Log(value + "is not member of GameProperty");
                Effect = GameProperty.AllDamage;
            }
        }
    }
    public GameProperty Effect { get; private set; }
    public float EffectValue { get; set; }
    public string EffectDescription { get; set; }
    public long Cost { get; set; }
    public string CurrencyType
    {
        set
        {
            try
            {
                // Same case-insensitive parse as EffectType; any name that is not a Currency
                // member, null included, leaves PriceCurrency as Gem.
                PriceCurrency = (Currency)System.Enum.Parse(typeof(Currency),
                                                                value,
                                                                true);
            }
            catch (System.ArgumentException)
            {
                Debug.Log(value + "is not member of Currency");
                PriceCurrency = Currency.Gem;
            }
        }
    }
    public Currency PriceCurrency { get; private set; }
    public string SetAnimationInPreview { get; set; }
    public bool NewSign { get; set; }
    public bool LimitedTime { get; set; }
    public bool Purchasable { get; set; }
}
