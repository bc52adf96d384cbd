/*
 * Fills the statistics panel's text labels from saved totals in GameSave and current multipliers
 * in DataCenter. The labels change only when setStatistics is called. Time values are cast to
 * whole seconds and formatted through StatisticsHandler, so StatisticsHandler.Instance must exist
 * when the panel refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsUpdate : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other code can reach the panel to refresh it.
    /// </summary>
    public static StatisticsUpdate Instance;
    [SerializeField]
    Text totalHeroLevel;
    [SerializeField]
    Text criticalChance;
    [SerializeField]
    Text damageMultiplier;
    [SerializeField]
    Text criticalMultiplier;
    [SerializeField]
    Text goldMultiplier;

    //Hiztory Attributes
    [SerializeField]
    Text timeSinceLastPrestige;
    [SerializeField]
    Text totalGold;
    [SerializeField]
    Text totalHit;
    [SerializeField]
    Text totalMonsterDefeated;
    [SerializeField]
    Text totalBossDefeated;
    [SerializeField]
    Text totalCriticals;
    [SerializeField]
    Text totalWeakpoints;
    [SerializeField]
    Text chestsboxes;
    [SerializeField]
    Text highestLevel;
    [SerializeField]
    Text totalPrestiges;
    [SerializeField]
    Text timePlayed;
    [SerializeField]
    Text keysObtained;
    [SerializeField]
    Text OrkoHelp;

    #region MonoBehaviours
    void Awake()
    {
        Instance = this;
    }
    #endregion

    public void setStatistics()
    {
        totalHeroLevel.text = GameSave.TotalHeroLevel.ToString();
        // PrestigeTime is accumulated by StatisticsHandler.Save, so this shows the time as of the
        // last save, not the live time.
        timeSinceLastPrestige.text = StatisticsHandler.Instance.CalculatePlayedTimeString((int)GameSave.PrestigeTime);
        criticalChance.text = DataCenter.Instance.CriticalChance.ToPercentage();
        criticalMultiplier.text = DataCenter.Instance.CriticalDamageModifier.ToPercentage();
        damageMultiplier.text = DataCenter.Instance.AllDamageMultiplier.ToPercentage();
        goldMultiplier.text = DataCenter.Instance.GoldDropMultiplier.ToPercentage();
        // Gold is rounded to a whole number before decimal formatting.
        totalGold.text = System.Math.Round(GameSave.CollectedGold).ToDecimalDisplay();
        totalHit.text = GameSave.TapAllTimes.ToString();
        totalMonsterDefeated.text = GameSave.KilledMonster.ToString();
        totalBossDefeated.text = GameSave.KilledBoss.ToString();
        totalCriticals.text = GameSave.CriticalHit.ToString();
        chestsboxes.text = GameSave.KilledChestMonster.ToString();
        highestLevel.text = GameSave.HighestRound.ToString();
        totalPrestiges.text = GameSave.PrestigeTimes.ToString();
        totalWeakpoints.text = GameSave.WeakPointHit.ToString();
        // The cast to int drops fractional seconds. Total play time also reflects the last save.
        timePlayed.text = StatisticsHandler.Instance.CalculatePlayedTimeString((int)GameSave.TimePlayedInSeconds);
        keysObtained.text = GameSave.CollectedRelics.ToString();
        OrkoHelp.text = GameSave.GetFairy.ToString();
    }
}
