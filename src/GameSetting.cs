/*
 * Central store of game tuning values and formulas. It holds constants for combat, gold, relics,
 * prestige, revive and timing, and small functions that turn a round, level or count into hit
 * points, gold or prices. Properties read text assets from Resources. The formulas build on one
 * another: monster gold is derived from monster hit points, chest gold from monster gold, and the
 * artifact refund adds up purchase and upgrade prices. Everything is static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System.Linq;

public static class GameSetting {

    //
    // Constants

    #region Unit

    public const string CoinUnit = "";
    public const string GemUnit = "";
    public const string KeyUnit = "";
    public const string VideoIcon = "";
    public const string CircleVideoIcon = "";
    public const string TPUnit = "";
    public const string ArrowIcon = "";
    public const string PotionIcon = "";

    #endregion
    
    public const int ArtifactRandomSeedMax = 9653451;
    
    public const int AutoTapMax = 15;
    public const float SlashAttackMinInterval = 0.0667f;

    /// <summary>
    /// Coin and BlueCoin share one unit string, and any currency not listed gets an empty string.
    /// </summary>
    public static string GetUnit(Currency type)
    {
        switch (type)
        {
            case Currency.Coin:
            case Currency.BlueCoin: return CoinUnit;
            case Currency.Gem: return GemUnit;
            case Currency.Key: return KeyUnit;
            case Currency.TournamentPoint: return TPUnit;
            default: return string.Empty;

        }
    }
    #region Time

    public const int OfflineClaimTimeRequest = 300; // The lowest point when offline reward can be claimed

    #endregion

    #region Monster

    public const int RoundInStage = 5;
    public const int EnemyCountInWave = 10;

    // Monster Critical hit
    public const float BaseCriticalDamageChance = 0.01f;
    public const float BaseCriticalDamageModifier = 10f;

    // Chest Monster
    public const float BaseChestMonsterChance = 0.02f;

    //Boss
    public const float BaseBossTime = 30f;
    public readonly static int[] EvolveLevel = { 0, 1, 3, 5, 7 };
    /// <summary>
    ///From Title level 1, each new title requires 25M more kill count times a number in this array than the previous title
    /// </summary>
    public const float EvolveMultiplier = 2.5e7f; // kill count

    public const float BaseHeroDeathChance = 0.02f;

    public readonly static int[] PassiveUnlockLevel = new int[] { 10, 25, 50, 100, 200, 400, 800 };

    public const int HeroEvolveRequiredLevel = 1000;

    #endregion

    #region Hero

    public const int ActiveSkillCount = 10;
    public const int PassiveSkillCount = 8;

    public readonly static string[] EvolveLevelFrame = new string[] { "menu_data_frame", "menu_data_frame_bronze",
        "menu_data_frame_silver", "menu_data_frame_gold", "menu_data_frame_rainbow" };

    /// <summary>
    /// Counts the leading entries of PassiveUnlockLevel that are at or below level, so the array
    /// must stay ascending. Example: level 60 passes 10, 25 and 50 and stops at 100, giving 3;
    /// level 5 gives 0, and level 800 or more gives 7.
    /// </summary>
    public static int GetSkillUnlockedCount(int level)
    {
        int unlockedCount = 0;
        while (unlockedCount < PassiveUnlockLevel.Length && PassiveUnlockLevel[unlockedCount] <= level)
        {
            ++unlockedCount;
        }
        return unlockedCount;
    }

    #endregion

    #region Relic

    public const int DropRelicsAfterStage = 10;
    public const int DropRelicsEvery_X_Stage = 10;
    public const int DropRelicsCount = 3;

    #endregion

    #region Gold

    public const float GoldBonusModifier = 10f;

    public const float BaseBonusGoldChance = 0.01f;

    public readonly static float[] BossMonsterHpModifier = new float[]
    {
        3,
        6,
        10,
        15,
        20
    };

    public const int ChestMonsterId = 21;

    /// <summary>
    /// Hit points grow by a factor of 1.57 per round up to round 156, then by 1.2 per round after
    /// that, rounded up. Example: round 1 gives ceil(5 × 1.57) = 8, round 2 gives ceil(12.32) = 13,
    /// and round 0 gives 5.
    /// </summary>
    public static double GetMonsterHp(int round)
    {
        return Math.Ceiling(5 * Math.Pow(1.57, Math.Min(round, 156)) * Math.Pow(1.2, Math.Max(round - 156, 0)));
    }

    public static float GetBossHpModifier(int round)
    {
        // Cycles through the five modifiers by round, starting at index 0 for round 1, and
        // multiplies by 2.5 on every hundredth round. Example: round 7 uses index 1, giving 6;
        // round 100 uses index 4, giving 20 × 2.5 = 50. Rounds must be 1 or more, or the index
        // goes negative.
        return BossMonsterHpModifier[(round - 1) % BossMonsterHpModifier.Length] * (round % 100 == 0 ? 2.5f : 1);
    }

    public static double GetMonsterGold(int round, double monsterHp)
    {
        // Gold is a share of hit points: 1.5% plus 0.5% for each round below 10, and past round
        // 2600 a further per-round factor shrinks it. Example: round 1 with 8 hit points gives 8 ×
        // 0.06 = 0.48, rounded up to 1. From round 10 to 2600 the share is a flat 1.5%.
        return Math.Ceiling(monsterHp * (0.015 + 0.005 * Math.Max(10 - round, 0)) * Math.Pow(0.8912509381, Math.Max(0, round - 2600)));
    }

    public static float GetBossGoldModifier(int round)
    {
        // Half the boss hit point modifier for the same round, without the hundredth-round boost;
        // round 1 gives 1.5. The round must again be 1 or more.
        return BossMonsterHpModifier[(round - 1) % BossMonsterHpModifier.Length] * 0.5f;
    }

    public static double GetChestGold(double monsterGold)
    {
        return monsterGold * 10;
    }

    public static double GetTotalStageMonsterGold(double monsterGold, double chestGold, double bossGold, float treasureChance, float totalArtifactBonusGoldChance)
    {
        // Expected gold of a stage: ten enemies, each a chest with treasureChance or a normal
        // monster otherwise, plus the boss. The bonus chance then pays ten times with its
        // probability. Example: monster 100, chest 1000, boss 500, treasure 0.02 and bonus 0.01
        // give 200 + 980 + 500 = 1680, times 1.09, about 1831.
        double waveGold = 10f * treasureChance * chestGold + 10f * (1f - treasureChance) * monsterGold + bossGold;
        float bonusModifier = totalArtifactBonusGoldChance * 10f + (1f - totalArtifactBonusGoldChance);
        return waveGold * bonusModifier;
    }

    #endregion

    #region Tutorial
    #endregion

    public const int MinimumMonster = 1;

    /// <summary>
    /// Used in Offline and Active Revive
    /// </summary>
    public const float ShadowCloneFrequency = 0.2f;
    public const float ReviveDiscount = 0.7f;
    /// <summary>
    /// As amount of seconds per monster respectively, keep decreasing after a certain limit
    /// </summary>
    public const float FairyFrequency = 75;
    public const float FairyTimeout = 10;

    #region Prestige

    public const int PrestigeRequirementLevel = 400;
    public const int PrestigeRequirementMinHeroId = 10;

    #endregion

    #region Weakpoint

    public const float BaseWeakPointDamageModifier = 50;
    /// <summary>
    /// Written as 25 / 100f so the division is done in floating point; integer 25 / 100 would be 0.
    /// </summary>
    public const float BaseWeakPointProbability = 25 / 100f;
    public const float BaseWeakPointRadius = 1.5f;
    public const float BaseWeakPointSpeed = 1;
    public const float BaseWeakPointDuration = 7.5f;
    public const float BaseWeakPointSize = 1;
    public const float MaxWeakPointCount = 1;

    #endregion

    #region Artifact

    public static long GetNextArtifactPrice(int count) // P = (k + 2) * 1.25 ^ (k + 1)
    {
        // count is the number already owned. Example: count 0 gives ceil(2 × 1.25) = 3, and count
        // 3 gives ceil(5 × 2.44) = 13.
        return PGMath.CeilToLong((count + 2) * Math.Pow(1.25, count + 1));
    }

    public static long GetArtifactUpgradePrice(int level, float costCoX, float costCoY)
    {
        // Takes costCoX times (level + 1) raised to costCoY, rounded up. Example: costCoX 0.7,
        // costCoY 2 and level 1 give 0.7 × 4 = 2.8, so 3.
        return PGMath.CeilToLong(costCoX * Math.Pow(level + 1, costCoY));
    }

    public static long GetArtifactSellPrice(int count) // P = min(75, 1.5 ^ n)
    {
        // Example: count 0 gives 1 and count 10 gives ceil(57.7) = 58. From count 11 on (1.5^11 ≈
        // 86.5), the cap of 75 applies.
        return PGMath.CeilToLong(Math.Min(75.0, Math.Pow(1.5, count)));
    }

    public static long GetArtifactReturnValue(int level, int count, float costX, float costY)
    {
        // Adds the purchase price at count - 1 owned to the upgrade prices for levels 1 through
        // level - 1, and level 0 or below returns 0. Example: level 3 and count 1 give
        // GetNextArtifactPrice(0) = 3 plus the upgrade prices at levels 1 and 2.
        if (level >= 1)
        {
            long totalPrice = GameSetting.GetNextArtifactPrice(count - 1);
            for (int i = 1; i < level; ++i)
            {
                totalPrice += GameSetting.GetArtifactUpgradePrice(i, costX, costY);
            }
            return totalPrice;
        }
        return 0;
    }

    #endregion

    #region Prestige Reward

    public static long GetPrestigeHeroLevelBonus(int totalLevel)
    {
        // One point per started 100 total levels: 250 gives ceil(2.5) = 3, and 0 gives 0.
        return PGMath.CeilToLong(totalLevel / 100f);
    }

    public static long GetPrestigeStageCompletionBonus(int round)
    {
        // Rounds are grouped in fifteens, rounded up, then raised to 1.7. Example: round 100 gives
        // ceil(6.67) = 7, and 7^1.7 ≈ 27.3, so 28.
        return PGMath.CeilToLong(Math.Pow(Math.Ceiling(round / 15f), 1.7f));
    }

    #endregion

    #region Revive

    public static int GetReviveTime(int heroId)
    {
        // Revive time grows by 1800 seconds per hero id, so id 3 waits 5400 seconds.
        return heroId * 1800;
    }

    public static long GetReviveCost(float remainTime)
    {
        // One cost unit per started 180 seconds left: 5400 gives 30, 1 gives 1, and 0 gives 0.
        return PGMath.CeilToLong(remainTime / 180f);
    }

    #endregion

    #region Achievement

    /// <summary>
    /// Holds the achievement reward for completing achievement tier
    /// </summary>
    public readonly static int[] AchievementRewardList = new int[]
    {
        1,
        5,
        10,
        25,
        50
    };
    public const int AchievementMaxLevel = 5;

    #endregion


    #region Configuration Files

    public static string IAPBundleConfiguration
    {
        get
        {
            // Each of these getters loads its asset from a Resources folder on every access, with
            // no caching, and returns the text. If the asset is absent, the cast yields null and
            // reading text throws.
            TextAsset configurationAsset = Resources.Load("GameSetting/IAPBundleConfig") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string BingoPrizeConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/BingoConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string CustomizationContentConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/CustomizationContentConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string CustomizationMenuConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/CustomizationMenuConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string CustomizationConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/CustomizationConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string StoreConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/StoreConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string StageConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/StageConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string AchievementsConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/AchievementsConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string HeroConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/HeroConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string EnemyConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/EnemyConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string IndividualEnemyConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/IndividualEnemyConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string OfflineBonusConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/OfflineBonusConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string ArtifactsConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/ArtifactsConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string ArtifactsRarityConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/ArtifactsRarityConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string PrestigeConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/PrestigeConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string ActiveSkillConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/ActiveSkillConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string PassiveSkillConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/PassiveSkillConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string PassiveSkillTypeConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/PassiveSkillTypeConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string FairyEffectConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/FairyEffectConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string TaskConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/TaskConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string TaskStepConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/TaskStepConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }
    public static string DailyRewardConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/DailyRewardConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string DrawingPatternConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/DrawingPatternConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string PatternConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/PatternConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string PowerCoreConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/PowerCoreConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string WeaponConfiguration
    {
        get
        {
            TextAsset configurationAsset = Resources.Load("GameSetting/WeaponConfiguration") as TextAsset;
            return configurationAsset.text;
        }
    }

    public static string Cargo
    {
        get
        {
            // Unlike the getters above, the path here does not match the property name, so search
            // by path when renaming the asset.
            TextAsset configurationAsset = Resources.Load("GameSetting/JsonFile") as TextAsset;
            return configurationAsset.text;
        }
    }

    public const int MaxStage = 3500;
    public const float SpecialCoinChance = 0.005f;
    public const float EventCurrencyChance = 0.066f;
    public const int MaxHeroCount = 20;

    public const int localNotificationTime1 = 21600; // 6 hours
    public const int localNotificationTime2 = 43200; // 12 hours

    public const float GesturePremiumDPSModifier = 0.5f;
    public const float GestureAdvanceDPSModifier = 0.2f;

    public const int PowerCoreGemReward = 5;
    public const float PowerCoreMasterDamageModifierReward = 1;
    public const float PowerCoreVellafenTapDamageModifierReward = 0.5f;

    public const float WeaponCollectionModifier = 5;
    public const int WeaponDrawLimit = 10;

    /// <summary>
    /// Unlike the constants around them, the free-upgrade values are plain static fields and can be
    /// reassigned at runtime.
    /// </summary>
    public static int FreeUpgradeResetInterval = 21600; // 6 hours
    public static int FreeUpgradeDuration = 1800; // 30mins
    /// <summary>
    /// Written as 5f / 1000 so the division stays in floating point.
    /// </summary>
    public static float FreeUpgradeChance = 5f / 1000;
    public static int FreeUpgradeMinTime = 10800; // 3 hours
    public static int FreeUpgradeMaxTime = 21600; // 6 hours
    
    public static readonly Color32 NormalDamageColor = new Color32(255, 255, 255, 0);
    public static readonly Color32 CriticalDamageColor = new Color32(224, 49, 49, 0);

    public const int RateCounter = 500;
    public const int TankInstanceCount = 4;

    /// <summary>
    /// 10f / 1000 keeps the division in floating point; integer division would give 0.
    /// </summary>
    public const float baseUniqueSkillChance = 10f / 1000;
    public const float uniqueSkillDamageModifier = 1000;

    /// <summary>
    /// Plain mutable static flag that starts false.
    /// </summary>
    public static bool didReceiveGeoIp = false;

    public const string ActiveSkillEffectPath = "Prefab/Effect/ActiveSKills/";
    public const string PassiveSkillEffectPath = "Prefab/Effect/PassiveSkills/";

    /// <summary>
    /// Reflects only whether the device reports a reachable network, not whether a server answers.
    /// </summary>
    public static bool IsNetwork { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

    /// <summary>
    /// Left unassigned here, so it is null until other code sets it.
    /// </summary>
    public static Dictionary<string, bool> COPPACountryList;

    #endregion
}
