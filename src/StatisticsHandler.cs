/*
 * Gathers player statistics from game events and writes them into GameSave on save. While enabled,
 * it listens for hero, stage, prestige, monster-kill and new-day events. Hero purchases and
 * upgrades add to a hero-level total, and stage completions track the highest round and log
 * analytics milestones. A prestige clears the hero-level total and restarts prestige time. Save
 * and Load move the total and the highest round between these fields and GameSave. Save also adds
 * elapsed play time, using offsets so that seconds since level load are counted only once.
 */
using System;
using System.Collections.Generic;
using CalviNor;
using UnityEngine;

public class StatisticsHandler : GameSaveObject
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static StatisticsHandler Instance;
    double totalHeroLevelData;
    float criticalChanceData;
    float damageMultiplierData;
    float criticalMultiplierData;
    float goldMultiplierData;
    double totalGoldData;
    double totalHitData;
    double totalMonsterDefeatedData;
    double totalBossDefeatedData;
    double totalCriticalsData;
    double totalWeakpointsData;
    double chestsboxesData;
    int highestLevelData;
    double totalPrestigesData;
    double keysObtainedData;
    double OrkoHelpData;
    double sessionPlayTime;
    double playedTimeBeforeLoad;
    /// <summary>
    /// Seconds since level load already added to TimePlayedInSeconds. CalculatePlayedTime(false)
    /// adds only the time after this mark.
    /// </summary>
    double alreadyAddedTimePlayed;
    /// <summary>
    /// Seconds since level load already added to PrestigeTime. A prestige resets this mark to the
    /// current time.
    /// </summary>
    double alreadyAddedPrestigeTime;

    #region MonoBehaviours
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    protected void OnEnable() 
    {
        ActionController.OnHeroUpgraded += OnHeroUpgraded;
        ActionController.OnHeroPurchased += OnHeroPurchased;
        ActionController.OnStageCompleted += OnStageCompleted;
        ActionController.OnGamePrestiged += OnGamePrestiged;
        ActionController.OnMonsterBeKilledMethodEnemy += OnMonsterBeKilledMethodEnemy;
        InGameTimer.OnNewDay += OnNewDay;

    }

    void OnDisable()
    {
        Disable();
    }

    /// <summary>
    /// Unsubscribes the handlers; Unity reaches it through OnDisable.
    /// </summary>
    protected void Disable()
    {
        ActionController.OnHeroUpgraded -= OnHeroUpgraded;
        ActionController.OnHeroPurchased -= OnHeroPurchased;
        ActionController.OnStageCompleted -= OnStageCompleted;
        ActionController.OnGamePrestiged -= OnGamePrestiged;
        ActionController.OnMonsterBeKilledMethodEnemy -= OnMonsterBeKilledMethodEnemy;
        InGameTimer.OnNewDay -= OnNewDay;
    }
    #endregion

    void OnHeroPurchased(int n)
    {
        // Each purchase counts as one hero level.
        ++totalHeroLevelData;
    }

    void OnHeroUpgraded(int id, int amount)
    {
        // Upgrades of id 0 are left out of the total. Before the first prestige, they alone
        // trigger the level-up analytics event.
        if (id != 0)
        {
            totalHeroLevelData += amount;
        }

        if (id == 0 && GameSave.PrestigeTimes == 0)
        {
            Dictionary<string, string> articleParams = PluginWrapper.Instance.CommonFlurryLogParams();
            articleParams.Add("He-man Level: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.GetHeroLevel(0), 10));
            PluginWrapper.Instance.LogFlurryEvent("vellafen_level_up", articleParams);
        }
        
    }

    void OnStageCompleted(int level)
    {
       
        // The first-victory event fires only at level 5 and only before any prestige.
        if (GameSave.PrestigeTimes == 0 && level == 5)
        {
            PluginWrapper.Instance.LogFlurryEvent("FirstVictory", null);
        }
        // A new best is measured against the saved highest round. highestLevelData holds it until
        // Save writes it back.
        if (DataCenter.Instance.CurrentStage.CurrentRound > GameSave.HighestRound)
        {
            highestLevelData = DataCenter.Instance.CurrentStage.CurrentRound;
            // Below level 200, a milestone is logged every 10 levels; from 200 on, every 100. So
            // 150 logs and 155 does not; 250 does not and 300 does.
            if (level < 200)
            {
                if (level % 10 == 0)
                {
                    Dictionary<string, string> articleParams = new Dictionary<string, string>();
                    articleParams.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(highestLevelData, 10));
                    PluginWrapper.Instance.LogFlurryEvent("MaxStage", articleParams);
                }
            }
            else
            {
                if (level % 100 == 0)
                {
                    Dictionary<string, string> articleParams = new Dictionary<string, string>();
                    articleParams.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(highestLevelData, 100));
                    PluginWrapper.Instance.LogFlurryEvent("MaxStage", articleParams);
                }
            }
        }
    }

    void OnGamePrestiged(long amount)
    {
        ResetCurrentStats();
    }

    public override void Save()
    {
        GameSave.TotalHeroLevel = totalHeroLevelData;
        // Prestige time accumulates only after the player has prestiged at least once.
        if (GameSave.PrestigeTimes > 0)
        {
            GameSave.PrestigeTime += CalculatePlayedTime(true);
        }
        GameSave.HighestRound = highestLevelData;
        GameSave.TimePlayedInSeconds += CalculatePlayedTime(false);
    }

    public override void Load()
    {
        totalHeroLevelData = GameSave.TotalHeroLevel;
        highestLevelData = GameSave.HighestRound;
    }

    void ResetCurrentStats()
    {
        totalHeroLevelData = 0;
        GameSave.PrestigeTime = 0;
        // Moving the prestige mark to now keeps seconds from before the prestige out of the new
        // PrestigeTime.
        alreadyAddedPrestigeTime = Time.timeSinceLevelLoad;
    }

    public string CalculatePlayedTimeString(int timeInSeconds)
    {
        return timeInSeconds.ToPlayTimeFormat();
    }

    double CalculatePlayedTime(bool isPrestigeTime)
    {
        // Each call adds only time past the mark, then moves the mark forward. With the mark at 0,
        // saves at 100 s and 160 s add 100 and then 60.
        sessionPlayTime = Time.timeSinceLevelLoad;
        double returnTime;
        if (isPrestigeTime)
        {
            returnTime = (sessionPlayTime - alreadyAddedPrestigeTime);
            alreadyAddedPrestigeTime += returnTime;
        }
        else
        {
            returnTime = (sessionPlayTime - alreadyAddedTimePlayed);
            alreadyAddedTimePlayed += returnTime; 
        }
        return returnTime;
    }

    void OnMonsterBeKilledMethodEnemy(Enemy e)
    {
        // Kill counts are stored per enemy id in GameSave and raised by one per kill.
        int indexEnemy = GameSave.GetDefeatedMonsterCountId(e.Id);
        GameSave.SetDefeatedMonsterCountId(e.Id, indexEnemy + 1);
    }

    public void ResetDefeatedMonsterCount(){
        Debug.Log("EnemyDataDicCont: " + DataCenter.EnemyDataDic.Count);
        // Zeroes the counts for ids 0 up to the enemy dictionary's count minus one.
        for (int i = 0; i < DataCenter.EnemyDataDic.Count; i++) {
            GameSave.SetDefeatedMonsterCountId (i, 0);
		}
    }

    void OnNewDay(DateTime date)
    {
        Dictionary<string, string> articleParams = new Dictionary<string, string>
        {
            { "Success_IAP", GameSave.IAPPurchaseSuccess.ToString() },
            { "Purchased_Gems", GameSave.PurchasedPremiumCurrency.ToString() },
            { "Current_Stage", GameSave.HighestRound.ToString() },
            { "Total_Prestige", GameSave.PrestigeTimes.ToString() },
            { "Highest_Stage", GameSave.HighestRound.ToString() }
        };

        // One summary event is logged for each new-day event.
        PluginWrapper.Instance.LogFlurryEvent("Daily_Log_Event", articleParams);
    }
}
