/// <summary>
/// Fairy presents by fairy effect table id (ActiveEffectController.ExecuteFairyEffect). The DPS
/// present is 5: DataCenter.GetRandomFairyData holds id 5 back once the fairy DPS multiplier is
/// above 5. The two stage-gold presents are 0 and 6, as FairyPopup shows them.
/// </summary>
public enum FairyEffectId
{
    CoinBlessing = 0,
    GoldMagnet = 1,
    PremiumCurrency = 2,
    TapDMG = 3,
    Critical = 4,
    DPSIncrease = 5,
    CoinMagic = 6,
    PremiumCurrencyMagic = 7
}
