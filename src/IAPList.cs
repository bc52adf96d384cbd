/// <summary>
/// Store item ids that ShopCell treats specially; each equals the id whose effect
/// ActiveEffectController.ExecuteStoreEffect runs.
/// </summary>
public enum IAPList
{
    /// <summary>
    /// Coin rain worth the stage's monster gold times the item value.
    /// </summary>
    KillHeroGold = 0,
    /// <summary>
    /// Kills the current enemy at once.
    /// </summary>
    KillSingleMonsterBoosterItem = 1,
    GuardianShield = 3,
    /// <summary>
    /// Key rain worth the prestige bonus.
    /// </summary>
    PrestigePointBonus = 6,
    /// <summary>
    /// One monster fewer in each wave.
    /// </summary>
    KillMultipleMonsterBoosterItem = 7,
    /// <summary>
    /// The second coin rain item.
    /// </summary>
    KillHeroGoldAndGem = 17
}
