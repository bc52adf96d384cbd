/*
 * Serves as the scene-wide hub for game data. It lazily deserializes static configuration tables
 * from GameSetting JSON strings and rebuilds the player's artifact, passive-skill and
 * customization effects from GameSave. It folds those effects into damage, gold, critical and
 * chest multipliers for the heroes and the tapping main hero. Awake sets the shared instance and
 * runs InitDataCenter, whose fixed order matters because later steps read effects and totals that
 * earlier steps computed. Purchases and upgrades write levels to GameSave and then call
 * UpdateData, which runs only the recalculations that the changed property needs. It also spawns
 * enemies for the current stage, applies tap, skill and hero attacks to them, keeps the top-four
 * hero DPS list, and copies currencies to and from GameSave in Save and Load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CalviNor;
using Lean.Touch;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

/*
 * 職責為:
 * 1. 載入所有json檔
 * 2. 計算英雄受到的所有buff
 * 3. 紀錄所有影響數據
 * 4. 紀錄任務數值
 * 5. 負責存檔
 * 6. 發出全隊DPS數值
 * 7. 提供擲骰子
*/

public class DataCenter : GameSaveObject
{
    /// <summary>
    /// Cached shared instance. Awake assigns it; the Instance getter searches the scene only while
    /// it is still null.
    /// </summary>
    protected static DataCenter instance;

    /// <summary>
    /// Each static table below is filled on the first read of its matching property from a
    /// GameSetting JSON string, and every instance shares it. A null field means the table has not
    /// been loaded yet, so clearing a field forces a rebuild on the next read.
    /// </summary>
    private static Dictionary<int, HeroData> heroDataDic; //不同英雄基礎數值
    private static Dictionary<int, AchievementData> achievementDataDic;
    private static Dictionary<int, ArtifactData> artifactDataDic;
    private static Dictionary<int, ArtifactRarityData> artifactRarityDic;
    private static Dictionary<int, ActiveSkillData> activeSkillDataDic;
    private static Dictionary<int, PassiveSkillTypeData> passiveSkillTypeDataDic;
    private static Dictionary<int, EnemyData> enemyDataDic;
    private static Dictionary<int, IndividualEnemyData> individualEnemyDataDic;
    private static Dictionary<int, FairyEffectData> fairyDataDic;
    private static Dictionary<int, ShopItemData> storeItemDic;
    private static Dictionary<string, ShopItemData> virtualItemDic;
    private static List<ShopItemData> iapDic;
    private static List<ShopItemData> effectItemDic;
    private static Dictionary<int, TaskData> taskDic;
    private static Dictionary<int, TaskStep> taskStepDic;
    private static Dictionary<int, WeaponData> weaponDataDic;
    private static Dictionary<int, BingoPrizeData> bingoPrizesDataDic;
    private static Dictionary<int, PowerCoreData> powerCoreDataDic;
    private static List<StageData> stageList;
    private static Dictionary<int, DailyRewardData> dailyRewardDataDic;
    /// <summary>
    /// Drawing shapes grouped by their PointCount, built by GeneratePatternMap.
    /// </summary>
    private static Dictionary<int, List<Shape>> patternMapDic;
    private static Dictionary<GestureShape, PatternData> patternDataMapDic;
    private static Dictionary<int, CustomizationData> customizationDic;
    private static Dictionary<int, CustomizationMenuData> customizationMenuDic;
    private static Dictionary<string, CustomizationContentData> customizationContentDic;
    /// <summary>
    /// Hero id, then category, then the list of Mark strings in that category; built from
    /// CustomizationContentDic.
    /// </summary>
    private static Dictionary<int, Dictionary<string, List<string>>> customizationContentHelperDic;
    /// <summary>
    /// Hero id, then Mark, then every CustomizationData entry with that Mark; rebuilt from
    /// CustomizationDic after RefreshCustomizationJson clears it.
    /// </summary>
    private static Dictionary<int, Dictionary<string, List<CustomizationData>>> heroCustomizationListDic;

    /// <summary>
    /// Holds an entry for every hero id except 0, hired or not. A Hero exists here before
    /// ActivateHero gives it a tank.
    /// </summary>
    private Dictionary<int, Hero> heroDic = new Dictionary<int, Hero>(); //用英雄id找資料

    /// <summary>
    /// Up to four alive heroes, ordered by DPS from highest to lowest.
    /// </summary>
    private List<TankDPS> mTopDPSTank;
    /// <summary>
    /// The same TankDPS objects as mTopDPSTank, keyed by hero id, so a DPS change can update the
    /// shared entry in place before the list is re-sorted.
    /// </summary>
    private Dictionary<int, TankDPS> mTopTankDic;

    /// <summary>
    /// Owned main-hero customization parts, indexed by SaveCode. Load builds it from two saved
    /// longs, and Save writes the first two longs back.
    /// </summary>
    public PGBitArray VellafenCustomization;
    /// <summary>
    /// Highest hero id that has been given a tank, raised in ActivateHero and read by
    /// CheckIsTimeTravelUnlocked.
    /// </summary>
    public int HighestHeroId;

    /// <summary>
    /// Owned artifact ids in purchase order. At start RestorePurchasedArtifactData rebuilds it from
    /// saved levels sorted by PurchaseOrder.
    /// </summary>
    private List<int> artifactsList = new List<int>(); //玩家擁有的聖器
    /// <summary>
    /// Per hero, the tap damage, gold multiplier and critical modifier captured by SetDeadData, for
    /// GetDeadDataDiffence to compare against current values.
    /// </summary>
    public Dictionary<int, DeadDataSet> DeadDataDic = new Dictionary<int, DeadDataSet>();

    /// <summary>
    /// Balances are held in ObscuredTypes wrappers and read and written through their implicit
    /// conversions. They reach GameSave only in Save and come back only in Load.
    /// </summary>
    private ObscuredDouble mainCurrency = 0.0;
    private ObscuredLong premiumCurrency = 0;
    private ObscuredLong relics = 0;
    private ObscuredLong tournamentPoint = 0;
    private ObscuredInt weaponPoint = 0;
    private ObscuredInt timeTravelPotion = 0;

    /// <summary>
    /// Raised with TotalHeroDPS by UpdateTotalHeroDPS; boss DPS is not reported.
    /// </summary>
    public static event MethodDouble OnHeroDPSUpdated;
    /// <summary>
    /// Raised with the main hero's non-boss tap damage at the end of UpdateMainHeroInfo.
    /// </summary>
    public static event MethodDouble OnMainHeroDPSUpdated;
    /// <summary>
    /// Raised with UserDPSCounter.Sum once per InGameTimer reaction tick.
    /// </summary>
    public static event MethodDouble OnTotalDPSUpdated;

    /// <summary>
    /// Runtime cost, power, duration and cooldown per active skill id, rebuilt by
    /// UpdateActiveSkillData from the table, the saved level and artifact modifiers.
    /// </summary>
    private Dictionary<int, ActiveSkill> activeSkillDynamicData = new Dictionary<int, ActiveSkill>();
    public Enemy currentEnemy = new Enemy();
    /// <summary>
    /// Receives the player's own accumulated damage once per InGameTimer tick in UpdateUserDPS. Its
    /// Sum is the player-side part of CurrentTotalDPS.
    /// </summary>
    public DPSCounter UserDPSCounter = new DPSCounter(5);

    protected int lastHeroId; //最後一次開啟的英雄ID
    private List<int> heroList;
    private List<int> activeSkillList;

    private MainHero vellafen;
    public static bool AllDataReady = false;
    public static Dictionary<string, string> ProductLocalPriceList = new Dictionary<string, string>();
    public static Dictionary<string, double> ProductLocalPriceValueList = new Dictionary<string, double>();
    public static Dictionary<string, string> ProductLocalPriceCurrencyList = new Dictionary<string, string>();
    /// <summary>
    /// Cleared by the first GenerateEnemy, so only the first enemy idles; every later one plays its
    /// show-up animation.
    /// </summary>
    protected bool isFirstTimeGenerateEnemy = true;

    private Stage currentStage;
    /// <summary>
    /// Damage from taps and active skills since the last InGameTimer tick. UpdateUserDPS moves it
    /// into UserDPSCounter and resets it to zero.
    /// </summary>
    private double totalUserDPS;

    public static DataCenter Instance
    {
        get
        {
            // Fallback for reads before Awake has run; once Awake assigns instance, the scene
            // search is skipped.
            if (instance == null) { instance = (DataCenter)FindObjectOfType(typeof(DataCenter)); }
            return instance;
        }
    }

    /// <summary>
    /// Sum over alive heroes only, recomputed by UpdateTotalHeroDPS.
    /// </summary>
    public double TotalHeroDPS { get; private set; }
    public double TotalHeroBossDPS { get; private set; }

    /// <summary>
    /// Ten enemies plus the stage monster modifier, never below one. For example, a modifier of 3
    /// gives 13 enemies and a modifier of -15 gives max(1, -5) = 1.
    /// </summary>
    public int EnemyCountInWave { get { return Mathf.Max(1, 10 + Mathf.CeilToInt((float)StageMonsterModifier)); } }

    /// <summary>
    /// Drops the two customization caches so the next read rebuilds them from
    /// GameSetting.CustomizationConfiguration. CustomizationContentDic, its helper and
    /// CustomizationMenuDic keep their loaded data.
    /// </summary>
    public static void RefreshCustomizationJson()
    {
        customizationDic = null;
        heroCustomizationListDic = null;
    }

    public static Dictionary<int, BingoPrizeData> BingoPrizesDataDic
    {
        get
        {
            // Deserialized directly into int keys, unlike most tables, which go through a
            // string-keyed map first.
            if (bingoPrizesDataDic == null) { bingoPrizesDataDic = JsonConvert.DeserializeObject<Dictionary<int, BingoPrizeData>>(GameSetting.BingoPrizeConfiguration); }
            return bingoPrizesDataDic;
        }
    }

    public static Dictionary<string, CustomizationContentData> CustomizationContentDic
    {
        get
        {
            // Keyed by string, so unlike the tables passed through ConvertKey, lookups here use
            // the JSON key as written.
            if (customizationContentDic == null) { customizationContentDic = JsonConvert.DeserializeObject<Dictionary<string, CustomizationContentData>>(GameSetting.CustomizationContentConfiguration); }
            return customizationContentDic;
        }
    }

    /// <summary>
    /// Linear scan of the content table. Returns the first entry whose SaveCode matches, or null
    /// when none does.
    /// </summary>
    public static CustomizationContentData GetCustomizationBySaveCode(int saveCode)
    {
        foreach (CustomizationContentData customizationContentData in CustomizationContentDic.Values)
        {
            if (customizationContentData.SaveCode == saveCode) { return customizationContentData; }
        }
        return null;
    }

    public static Dictionary<int, Dictionary<string, List<string>>> CustomizationContentHelperDic
    {
        get
        {
            // Built once from CustomizationContentDic. A mark that appears twice under the same
            // hero and category is listed twice.
            if (customizationContentHelperDic == null) {
                customizationContentHelperDic = new Dictionary<int, Dictionary<string, List<string>>>();
                foreach(CustomizationContentData customization in CustomizationContentDic.Values)
                {
                    if (!customizationContentHelperDic.ContainsKey(customization.HeroId))
                    {
                        customizationContentHelperDic.Add(customization.HeroId, new Dictionary<string, List<string>>());
                    }

                    if (!customizationContentHelperDic[customization.HeroId].ContainsKey(customization.Catergory))
                    {
                        customizationContentHelperDic[customization.HeroId].Add(customization.Catergory, new List<string>());
                    }
                    customizationContentHelperDic[customization.HeroId][customization.Catergory].Add(customization.Mark);

                }
            }
            return customizationContentHelperDic; }
    }

    public static Dictionary<GestureShape, PatternData> PatternDataMapDic
    {
        get {
            if (patternDataMapDic == null)
            {
                // Re-keyed by each entry's ShapePattern, so when two entries share a shape the
                // later one in the JSON replaces the earlier.
                Dictionary<string, PatternData> patternList = JsonConvert.DeserializeObject<Dictionary<string, PatternData>>(GameSetting.PatternConfiguration);
                patternDataMapDic = new Dictionary<GestureShape, PatternData>();
                foreach(PatternData patternData in patternList.Values)
                {
                    patternDataMapDic[patternData.ShapePattern] = patternData;
                }
            }
            return patternDataMapDic; }
    }

    public static Dictionary<int, PowerCoreData> PowerCoreDataDic
    {
        // ConvertKey turns the string-keyed JSON map into the int-keyed table this field holds.
        // The same load-then-convert pattern is used by the other int-keyed tables below.
        get { if (powerCoreDataDic == null) { powerCoreDataDic = JsonConvert.DeserializeObject<Dictionary<string, PowerCoreData>>(GameSetting.PowerCoreConfiguration).ConvertKey<PowerCoreData>(); } return powerCoreDataDic; }
    }

    public static Dictionary<int, List<Shape>> PatternMapDic
    {
        get {
            if (patternMapDic == null)
            {
                // GeneratePatternMap assigns the static field itself, so this assignment stores
                // the same dictionary.
                patternMapDic = GeneratePatternMap();
            }
            return patternMapDic; }
    }

    /// <summary>
    /// Always rebuilds from the JSON, even when the map already exists, and replaces the cached
    /// field. Shapes with equal PointCount share one list, in JSON order.
    /// </summary>
    public static Dictionary<int, List<Shape>> GeneratePatternMap()
    {
        Dictionary<string, Shape> pList = JsonConvert.DeserializeObject<Dictionary<string, Shape>>(GameSetting.DrawingPatternConfiguration);
        patternMapDic = new Dictionary<int, List<Shape>>();
        foreach (Shape p in pList.Values)
        {
            if (!patternMapDic.ContainsKey(p.PointCount))
            {
                patternMapDic[p.PointCount] = new List<Shape>();
            }
            patternMapDic[p.PointCount].Add(p);
        }
        return patternMapDic;
    }



    public static Dictionary<int, DailyRewardData> DailyRewardDataDic
    {
        get { if (dailyRewardDataDic == null) { dailyRewardDataDic = JsonConvert.DeserializeObject<Dictionary<string, DailyRewardData>>(GameSetting.DailyRewardConfiguration).ConvertKey<DailyRewardData>(); } return dailyRewardDataDic; }
    }

    public static Dictionary<int, FairyEffectData> FairyDataDic
    {
        get { if (fairyDataDic == null) { fairyDataDic = JsonConvert.DeserializeObject<Dictionary<string, FairyEffectData>>(GameSetting.FairyEffectConfiguration).ConvertKey<FairyEffectData>(); } return fairyDataDic; }
    }

    public static Dictionary<int, PassiveSkillTypeData> PassiveSkillTypeDataDic
    {
        get { if (passiveSkillTypeDataDic == null) { passiveSkillTypeDataDic = JsonConvert.DeserializeObject<Dictionary<string, PassiveSkillTypeData>>(GameSetting.PassiveSkillTypeConfiguration).ConvertKey<PassiveSkillTypeData>(); } return passiveSkillTypeDataDic; }
    }

    public static Dictionary<int, EnemyData> EnemyDataDic
    {
        get { if (enemyDataDic == null) { enemyDataDic = JsonConvert.DeserializeObject<Dictionary<string, EnemyData>>(GameSetting.EnemyConfiguration).ConvertKey<EnemyData>(); } return enemyDataDic; }
    }

    public static Dictionary<int, IndividualEnemyData> IndividualEnemyDataDic
    {
        get { if (individualEnemyDataDic == null) { individualEnemyDataDic = JsonConvert.DeserializeObject<Dictionary<string, IndividualEnemyData>>(GameSetting.IndividualEnemyConfiguration).ConvertKey<IndividualEnemyData>(); } return individualEnemyDataDic; }
    }

    public static Dictionary<int, ActiveSkillData> ActiveSkillDataDic
    {
        get { if (activeSkillDataDic == null) { activeSkillDataDic = JsonConvert.DeserializeObject<Dictionary<string, ActiveSkillData>>(GameSetting.ActiveSkillConfiguration).ConvertKey<ActiveSkillData>(); } return activeSkillDataDic; }
    }

    public static Dictionary<int, ArtifactData> ArtifactDataDic
    {
        get
        {
            if (artifactDataDic == null) {
                // Loaded through JSONController rather than JsonConvert. Each artifact's
                // PurchaseOrder is then stamped from the save, because
                // RestorePurchasedArtifactData sorts on it to rebuild artifactsList in buying
                // order.
                artifactDataDic = JSONController.DeserializeObject<Dictionary<string, ArtifactData>>(GameSetting.ArtifactsConfiguration).ConvertKey<ArtifactData>();
                foreach (var artifactData in artifactDataDic.Values)
                {
                    artifactData.PurchaseOrder = GameSave.GetArtifactOrder(artifactData.Id);
                }
            }
            return artifactDataDic; }
    }

    public static Dictionary<int, ArtifactRarityData> ArtifactRarityDic
    {
        get { if (artifactRarityDic == null) { artifactRarityDic = JsonConvert.DeserializeObject<Dictionary<string, ArtifactRarityData>>(GameSetting.ArtifactsRarityConfiguration).ConvertKey<ArtifactRarityData>(); } return artifactRarityDic; }
    }

    public static Dictionary<int, HeroData> HeroDataDic
    {
        get { if (heroDataDic == null) { heroDataDic = JsonConvert.DeserializeObject<Dictionary<string, HeroData>>(GameSetting.HeroConfiguration).ConvertKey<HeroData>(); } return heroDataDic; }
    }

    public static Dictionary<int, ShopItemData> ShopItemDic
    {
        get
        {
            // Master shop table. VirtualItemDic, IAPDic and EffectItemDic are all derived from it
            // on their first read and are not rebuilt if it changes.
            if (storeItemDic == null) { storeItemDic = JsonConvert.DeserializeObject<Dictionary<string, ShopItemData>>(GameSetting.StoreConfiguration).ConvertKey<ShopItemData>(); }
            return storeItemDic;
        }
    }

    public static Dictionary<string, ShopItemData> VirtualItemDic
    {
        get
        {
            // Indexes shop items by store ProductId and skips the literal "na", null and empty
            // ids. If two items share a ProductId, the one enumerated later wins.
            if (virtualItemDic == null) {
                virtualItemDic = new Dictionary<string, ShopItemData>();
                foreach (KeyValuePair<int, ShopItemData> kvp in ShopItemDic)
                {
                    if (kvp.Value.ProductId != "na" && !string.IsNullOrEmpty(kvp.Value.ProductId))
                    {
                        virtualItemDic[kvp.Value.ProductId] = kvp.Value;
                    }
                }
            }
            return virtualItemDic;
        }
    }

    public static Dictionary<int, CustomizationData> CustomizationDic
    {
        get
        {
            if (customizationDic == null) { customizationDic = JsonConvert.DeserializeObject<Dictionary<string, CustomizationData>>(GameSetting.CustomizationConfiguration).ConvertKey<CustomizationData>(); }
            return customizationDic;
        }
    }

    public static Dictionary<int, CustomizationMenuData> CustomizationMenuDic
    {
        get
        {
            if (customizationMenuDic == null) { customizationMenuDic = JsonConvert.DeserializeObject<Dictionary<string, CustomizationMenuData>>(GameSetting.CustomizationMenuConfiguration).ConvertKey<CustomizationMenuData>(); }
                return customizationMenuDic;
        }
    }

    public static Dictionary<int, Dictionary<string, List<CustomizationData>>> HeroCustomizationListDic
    {
        get {
            // Rebuilt after RefreshCustomizationJson because the field is null again; it reads the
            // reloaded CustomizationDic.
            if (heroCustomizationListDic == null)
            {
                heroCustomizationListDic = new Dictionary<int, Dictionary<string, List<CustomizationData>>>();
                foreach (CustomizationData data in CustomizationDic.Values)
                {
                    if (!heroCustomizationListDic.ContainsKey(data.HeroId))
                    {
                        heroCustomizationListDic[data.HeroId] = new Dictionary<string, List<CustomizationData>>();
                    }
                    if (!heroCustomizationListDic[data.HeroId].ContainsKey(data.Mark))
                    {
                        heroCustomizationListDic[data.HeroId][data.Mark] = new List<CustomizationData>();
                    }

                    heroCustomizationListDic[data.HeroId][data.Mark].Add(data);
                }
            }
            return heroCustomizationListDic;
        }
    }

    public static List<ShopItemData> IAPDic
    {
        get
        {
            // Keeps only real-money consumables whose ExtraValue2 is -1.
            if (iapDic == null)
            {
                iapDic = new List<ShopItemData>();
                foreach (ShopItemData shopItemData in ShopItemDic.Values)
                {
                    if(shopItemData.CurrencyType == ShopCurrency.Real 
                        && shopItemData.IsConsumable 
                        && shopItemData.ExtraValue2 == -1) { iapDic.Add(shopItemData); }
                }
            }
            return iapDic;
        }
    }
    
    public static List<ShopItemData> EffectItemDic
    {
        get {
            if (effectItemDic == null)
            {
                effectItemDic = new List<ShopItemData>();
                foreach (ShopItemData shopItemData in ShopItemDic.Values)
                {
                    // Keeps every item that is not a real-money consumable, sorted by
                    // SortingOrder. A real-money consumable with ExtraValue2 other than -1 falls
                    // into neither this list nor IAPDic.
                    if (shopItemData.CurrencyType != ShopCurrency.Real || !shopItemData.IsConsumable) { effectItemDic.Add(shopItemData); }
                }
                effectItemDic.Sort((ShopItemData a, ShopItemData b)=> { return a.SortingOrder.CompareTo(b.SortingOrder); });
            }
            return effectItemDic;
        }
    }

    public static List<StageData> StageList
    {
        get
        {
            if (stageList == null)
            {
                // The JSON keys are dropped; stages are ordered by their own Id so list position
                // follows Id order.
                stageList = new List<StageData>(JsonConvert.DeserializeObject<Dictionary<string, StageData>>(GameSetting.StageConfiguration).Values);
                stageList.Sort((x,y)=>x.Id.CompareTo(y.Id));
            }
            return stageList;
        }
    }

    public static Dictionary<int, AchievementData> AchievementsList
    {
        get { if (achievementDataDic == null) { achievementDataDic = JsonConvert.DeserializeObject<Dictionary<string, AchievementData>>(GameSetting.AchievementsConfiguration).ConvertKey<AchievementData>(); } return achievementDataDic; }
    }

    public static Dictionary<int, TaskData> TaskDic
    {
        get { if (taskDic == null) { taskDic = JsonConvert.DeserializeObject<Dictionary<string, TaskData>>(GameSetting.TaskConfiguration).ConvertKey<TaskData>(); } return taskDic; }
    }

    public static Dictionary<int, TaskStep> TaskStepDic
    {
        get { if (taskStepDic == null) { taskStepDic = JsonConvert.DeserializeObject<Dictionary<string, TaskStep>>(GameSetting.TaskStepConfiguration).ConvertKey<TaskStep>(); } return taskStepDic; }
    }

    public static Dictionary<int, WeaponData> WeaponDataDic
    {
        get { if (weaponDataDic == null) { weaponDataDic = JsonConvert.DeserializeObject<Dictionary<string, WeaponData>>(GameSetting.WeaponConfiguration).ConvertKey<WeaponData>(); } return weaponDataDic; }
    }

    public List<TankDPS> TopDPSTank { get { return mTopDPSTank; } }

    public double MainCurrency { get { return mainCurrency; } }
    public long PremiumCurrency { get { return premiumCurrency; } }
    public long Relics { get { return relics; } }
    public long TournamentPoint { get { return tournamentPoint; } }
    public int WeaponPoint { get { return weaponPoint; } }
    public int TimeTravelPotion { get { return timeTravelPotion; } }

    //for archive data
    public void GainMainCurrency(double amount) { mainCurrency += Math.Ceiling(amount); }
    /// <summary>
    /// Unlike GainMainCurrency, which rounds its amount up first (12.3 adds 13), the whole-number
    /// gains add the amount unchanged; a negative amount spends.
    /// </summary>
    public void GainPremiumCurrency(long amount) { premiumCurrency += amount; }
    public void GainRelics(long amount) { relics += amount; }
    public void GainTournamentPoint(long amount) { tournamentPoint += amount; }
    public void GainWeaponPoint(int amount) { weaponPoint += amount; }
    public void GainTimeTravelPotion(int amount) { timeTravelPotion += amount; }

    public int LastHeroId { get { return lastHeroId; } }

    //get specific hero info by order
    public Hero GetHeroByOrder(int order) { return HeroDic[HeroList[order]]; }

    //輸出無序號的HeroId
    public List<int> HeroList
    {
        // All table hero ids except 0, the main hero, in ascending order. GetHeroByOrder(0)
        // therefore returns the hero with the lowest non-zero id. The list is built once and
        // cached.
        get
        {
            if (heroList == null)
            {
                heroList = new List<int>(HeroDataDic.Keys);
                heroList.Remove(0);
                heroList.Sort();
            }
            return heroList;
        }
    }

    //get specific active skill info by order
    public ActiveSkillData GetActiveSkillDataByOrder(int order) { return ActiveSkillDataDic[ActiveSkillList[order]]; }

    //輸出排序後的ActiveSkillId
    public List<int> ActiveSkillList
    {
        // Every active skill id in ascending order, cached on first read;
        // GetActiveSkillDataByOrder indexes into it.
        get
        {
            if (activeSkillList == null)
            {
                activeSkillList = new List<int>(ActiveSkillDataDic.Keys);
                activeSkillList.Sort();
            }
            return activeSkillList;
        }
    }

    public MainHero Vellafen { get { return vellafen; } }

    public Dictionary<int, Hero> HeroDic { get { return heroDic; } }

    /// <summary>
    /// Kills one random alive hero and returns its id, or -1 when none is alive.
    /// </summary>
    public int RandomHeroDie(float modifier = 0)
    {
        Hero die = GetRandomAliveHero();
        if (die != null)
        {
            // Revive time is scaled by (1 - modifier) and by the artifact revive modifier. For
            // example, a 60 s base, modifier 0.5 and artifact modifier -0.2 give 60 × 0.5 × 0.8 =
            // 24 s.
            die.Die(GameSetting.GetReviveTime(die.Id) * (1f - (modifier)) * (1f + ArtifactEffect.ReviveTimeModifier));
            return die.Id;
        }
        return -1;
    }

    public Hero GetRandomAliveHero()
    {
        List<int> aliveHeroList = new List<int>();
        foreach (KeyValuePair<int, Hero> kvp in HeroDic)
        {
            if (kvp.Value.IsAlive)
            {
                aliveHeroList.Add(kvp.Key);
            }
        }
        if (aliveHeroList.Count > 0)
        {
            // The integer overload of Random.Range excludes the upper bound, so each alive hero is
            // equally likely.
            return HeroDic[aliveHeroList[UnityEngine.Random.Range(0, aliveHeroList.Count)]];
        }
        return null;
    }

    public Hero GetUniqueSkillHero()
    {
        // A single roll against GetUniqueSkillActivateChance gates the whole pick; on a miss no
        // hero is chosen at all.
        if (UnityEngine.Random.Range(0f, 1f) > GetUniqueSkillActivateChance())
        {
            return null;
        }
        List<Hero> aliveHeroList = new List<Hero>();
        foreach (KeyValuePair<int, Hero> kvp in HeroDic)
        {
            if (kvp.Value.IsAlive)
            {
                aliveHeroList.Add(kvp.Value);
            }
        }

        // Weights are the heroes' weapon levels, so a hero with weapon level 0 has weight 0.
        var probabilitySetList = aliveHeroList.ConvertAll(hero => (float)GameSave.GetWeaponLevel(hero.Id));
        var randomHero = Calculation.GetRandomObjectInSet(aliveHeroList, probabilitySetList);
        return randomHero;
    }

    public void ReviveHero(int heroId)
    {
        // The id must exist in HeroDic; the dictionary indexer throws for any other id.
        HeroDic[heroId].Revive();
    }


    public List<int> ArtifactsList { get { return artifactsList; } }

    /// <summary>
    /// Table artifacts not yet owned, which is how many PurchaseArtifact can still draw.
    /// </summary>
    public int AvailableArtifactCount { get { return ArtifactDataDic.Count - artifactsList.Count; } } //剩餘可出現聖器

    public double GetTapDamage()
    {
        // Boss damage is used only while the current enemy is a boss; other enemy types get normal
        // tap damage.
        if (CurrentEnemy != null && CurrentEnemy.Type == EnemyType.Boss) { return vellafen.BossDamage; }
        return vellafen.Damage;
    }

    //get weak point damage of VellaFen(without bonus)
    public double GetWeakPointDamage()
    {
        // Base weak-point damage from the last UpdateMainHeroInfo; critical hits are applied
        // separately by GetTapDamage(ref AttackType).
        return Vellafen.WeakPointDamage;
    }


    //判定爆擊
    public float GetCriticalModifier()
    {
        // Rolls once per call. A hit returns the full critical multiplier, whose base is 10, and a
        // miss returns 1, so callers multiply damage by the result.
        if (UnityEngine.Random.Range(0f, 1f) <= criticalChance)
        {
            return criticalDamageModifier;
        }
        return 1;
    }

    //Hero attack
    public double GetHeroDamage(int id)
    {
        // Unlike GetTapDamage, this reads CurrentEnemy.Type without a null check.
        if (CurrentEnemy.Type == EnemyType.Boss) { return heroDic[id].BossDamage; }
        return heroDic[id].Damage;
    }

    //Active Skill
    public float GetActiveSkillCoolDownModifier(int id)
    {
        // Returns the artifact fraction that UpdateActiveSkillData adds to 1. For example, -0.2
        // shortens a 60 s cooldown to 48 s.
        return artifactEffect.GetActiveSkillCoolDownModifiers(id);
    }

    public float GetActiveSkillDurationModifier(int id)
    {
        return artifactEffect.GetActiveSkillDurationModifiers(id);
    }

    public FairyEffectData GetRandomFairyData()
    {
        // Builds the weighted candidate set for this fairy spawn; Calculation.GetRandomIdInSet
        // then picks one by weight.
        List<ProbabilitySet> probablitySetList = new List<ProbabilitySet>();
        foreach(var kvp in FairyDataDic)
        {
            // Fairy 6 is offered only within 250 rounds of the highest round reached. With a best
            // of 1000, round 749 skips it and round 750 allows it.
            if (kvp.Key == 6)
            {
                int round = Instance.CurrentStage.CurrentRound;
                if (round < GameSave.HighestRound - 250) { continue; }
            }
            // Fairy 5 is dropped once the saved fairy DPS multiplier goes above 5.
            if (kvp.Key == 5)
            {
                var factor = GameSave.FairyDPSMultiplier;
                if (factor > 5f) { continue; }
            }
            // Video fairies stay hidden before round 20 for players who have never prestiged.
            if (kvp.Value.Price.Equals("Video") && Instance.CurrentStage.CurrentRound < 20 && GameSave.PrestigeTimes == 0) continue;
            // A fairy qualifies if it is free or a video can be shown, and only when its effect is
            // not already running.
            if ((kvp.Value.Price.Equals("Free") || PluginWrapper.Instance.CheckVideoAvailability())
                && !ActiveEffectController.Instance.ActiveEffectTimer.ContainsKey(kvp.Value.ExecuteEffectId))
            {
                probablitySetList.Add(kvp.Value);
            }
        }

        return FairyDataDic[Calculation.GetRandomIdInSet(probablitySetList)];
    }

    /// <summary>
    /// Four shop ids have prices computed from the current game state; every other id uses the
    /// table price.
    /// </summary>
    public int GetStorePrice(int id)
    {
        ShopItemData data = ShopItemDic[id];
        int cost = 0;
        switch (id)
        {
            case 1:
                cost = Instance.GetInstantlyDefeatEnemyPrice(data.Price); break;
            case 4:
                cost = Instance.GetSkillCoolDownPrice(); break;
            case 5:
                cost = Instance.GetSkillDoubleTimePrice(); break;
            case 6:
                cost = Instance.GetFakeTimeTravelPrice(); break;
            default:
                cost = data.Price; break;
        }

        return cost;
    }

    /*
     * 滅雲價格
     * round = 第幾關 <- 2000關才開始計價, 這是為了防止玩家買來打Boss卻花太多燈號
     * init = 初始燈號 <- 但Artifact可能會降低這個數字
     * 預設價格：(round - 2000) / 10 + init
     * 決策：這個數值要依照關卡調整, 以免剛達到2000關太便宜, 而在2700關太貴
     */
    public int GetInstantlyDefeatEnemyPrice(int initValue)
    {
        // Integer division, clamped at zero before the base is added. Round 2350 with base 5 gives
        // 350 / 10 + 5 = 40, round 2005 gives 0 + 5 = 5, and round 1500 gives max(0, -50) + 5 = 5.
        int round = CurrentStage.CurrentRound;
        return Math.Max(0, (round - 2000) / 10) + initValue;
    }

    /*
     * 加穌價格
     * 剩餘時間(秒) <- 如果技能沒有Cooldown則為0
     * 預設價格：if(time > 0) Max(Ceil(50 * Log10(time/60)), 1)
     * 決策：鑽石列舉的數值為個位數, 但秒轉分之後幾乎都不超過兩位數, 所以計算上需要
     * Max(1, x)是為了防止數值小於1秒時會變成負數
     * 需要Ceiling是因為要確保數值為整數
     */
    public int GetSkillCoolDownPrice()
    {
        // Sums the remaining time of every running cooldown, so the price covers all skills at
        // once.
        float remainingTime = 0;
        foreach (Timer timer in ActiveEffectController.Instance.CoolDownTimer.Values)
        {
            remainingTime += timer.RemainTime;
        }
        if (remainingTime <= 0)
            return 0;
        // For 600 s, log10(10) = 1 gives 50. For 120 s, 50 × 0.301 = 15.05 rounds up to 16. For 30
        // s the log is negative and the result is clamped to 1.
        return Mathf.Max(1, Mathf.CeilToInt(50 * Mathf.Log10(remainingTime / 60)));
    }

    /*
     * 看電視價格
     * 剩餘時間(秒) <- 如果技能沒有Duration則為0
     * 預設值：if(time > 0) Max(Ceil(2 * 4^(log10(time))), 1)
     * 決策：看電視比加速便宜4倍, 而且隨之時間消逝而變得沒那麼貴, 但如果沒有Timer就不能買
     */
    public int GetSkillDoubleTimePrice()
    {
        // Sums the remaining time of every active effect timer.
        float remainingTime = 0;
        foreach (Timer timer in ActiveEffectController.Instance.ActiveEffectTimer.Values)
        {
            remainingTime += timer.RemainTime;
        }
        if (remainingTime <= 0)
            return 0;
        // For 100 s, 4^2 = 16 gives 32. For 1000 s, 4^3 = 64 gives 128. The price drops as the
        // time left shrinks.
        return Mathf.Max(1, Mathf.CeilToInt(2 * Mathf.Pow(4, Mathf.Log10(remainingTime))));
    }

    /*
     * 快轉價格
     * 目前第幾關 <- 怪物無法買東西的狀況, 只能由玩家自己計算要不要買, Artifact在買的時候會有Discount
     * 預設價格: Ceil(CurrentRound * 0.75 + 100)
     */
    public int GetFakeTimeTravelPrice()
    {
        // Round 200 gives 150 + 100 = 250, and round 3 gives 102.25, rounded up to 103.
        return Mathf.CeilToInt(CurrentStage.CurrentRound * 0.75f + 100);
    }

    public float GetUniqueSkillActivateChance()
    {
        // A 10% base plus one point per weapon collection level; level 5 gives 0.15.
        return 0.01f * (10 + GameSave.WeaponCollectionLevel);
    }

    public float ActiveTapDamageModifier
    {
        // Setting this modifier also recalculates tap damage at once, as do the next two modifiers
        // for their own properties.
        get { return activeTapDamageModifier; }
        set { activeTapDamageModifier = value; UpdateData(GameProperty.TapDamage); }
    }

    public float ActiveWeakPointDamageModifier
    {
        get { return activeWeakPointDamageModifier; }
        set { activeWeakPointDamageModifier = value; UpdateData(GameProperty.WeakPointDamage); }
    }

    public float ActiveGoldDropModifier
    {
        get { return activeGoldDropModifier; }
        set { activeGoldDropModifier = value; UpdateData(GameProperty.GoldAmount); }
    }

    public float ActiveForceMonsterGoldPrecentage
    {
        // No recalculation here; TapAttackEnemy reads this fraction on every tap.
        get { return activeForceMonsterGoldPrecentage; }
        set { activeForceMonsterGoldPrecentage = value; }
    }

    public bool ActiveForceWeakPoint { get; set; }

    public bool ActiveForceMonsterGoldPerTap { get; set; }

    public float GestureDPSModifier
    {
        get { return gestureDPSModifier; }
        set { gestureDPSModifier = value; UpdateData(GameProperty.AllDamage); }
    }

    protected override void Awake()
    {
        // base.Awake runs before instance is set and the data is initialised.
        base.Awake();
        // Assigned before InitDataCenter because initialisation code reads DataCenter.Instance,
        // for example in RestoreCustomizationEffect.
        instance =  this;
        InitDataCenter();
    }

    /// <summary>
    /// Subscription is paired with OnDisable, so a disabled DataCenter stops feeding the user DPS
    /// counter.
    /// </summary>
    private void OnEnable()
    {
        //InGame時間更新時執行事件
        InGameTimer.ReactionTimeUpdate += UpdateUserDPS;
    }

    private void OnDisable()
    {
        //InGame時間更新時執行事件
        InGameTimer.ReactionTimeUpdate -= UpdateUserDPS;
    }

    public void InitDataCenter()
    {
        // Must run first. It fills artifactEffect and artifactsList, which every later damage,
        // gold and skill calculation reads.
        RestorePurchasedArtifactData(); //確認玩家持有聖器資訊
        // Heroes must exist before passive skills are restored, because that step walks HeroDic.
        GenerateAllHeroes(); //生成戰隊,從Json讀取基礎數值, 從存檔讀取等級資訊

        RestorePurchasedPassiveSkillData(); //被動技能: 檢查戰士是否已購買被動技能
        // Applied before the multipliers below, since critical damage and the gold and damage
        // multipliers read CustomizationEffect.
        RestoreCustomizationEffect(); //初始化Customization

        UpdateCriticalDamageModifier(); //爆擊傷害初始化
        UpdateCriticalChance(); //爆擊機率初始化
        UpdateMonsterGoldModifier(); //怪物金幣獎勵初始化
        UpdateBossGoldModifier(); //BOSS獎勵初始化
        UpdateChestChance();
        UpdateChestGoldModifier(); //寶箱獎勵初始化
        // Needs artifactEffect for the duration and cooldown modifiers.
        UpdateAllActiveSkillData(); //初始化主動技能數值
        UpdatePurchasedHeroInfo(); //初始化戰士數量,DPS
        // Hero damages must be set first, because this sums them.
        UpdateTotalHeroDPS(); //初始化團隊DPS
        // Runs after the team total, because tap damage includes TotalHeroDPS times the passive
        // tap-from-DPS modifier.
        UpdateMainHeroInfo(); //初始化我Tap的數值
        // Needs the final hero damages to pick the top four.
        GenerateTopDPSTank();
        // Clamps a saved enemy index that is past the end of the wave, which can happen when the
        // wave size shrank, and stops wave progress.
        if (GameSave.EnemyIndex >= EnemyCountInWave)
        {
            GameSave.EnemyIndex = EnemyCountInWave;
            GameSave.IsOnProgress = false;
        }

        // The stage is created after the clamp so it starts from the corrected index.
        InitStage(); //* initial stage data

        // Static flag set only after every step above has finished.
        AllDataReady = true;

        Debug.Log("DataCenter Initialized");
    }

    void Start()
    {
        // Runs once after a prestige. The flag is cleared first, so the starting gold is granted
        // only once.
        if (GameSave.IsTimeTravelling)
        {
            GameSave.IsTimeTravelling = false;
            // The artifact modifier is rounded up into a round number. If it rounds to at least 1,
            // gold is replaced, not increased, by the total monster gold of that round.
            int artifactModifier = Mathf.CeilToInt(ArtifactEffect.GoldAfterPrestigeModifier);
            if (artifactModifier >= 1)
            {
                mainCurrency = CurrentStage.TotalStageMonsterGoldAtRound(artifactModifier);
            }
        }
    }

    public int CheckMainHeroUpgradableLevel()
    {
        // How many main-hero levels the current gold can buy, as decided by MainHero.
        return Vellafen.GetUpgradableLevel(MainCurrency);
    }

    public bool CheckMainHeroPrice(int amount, out double price)
    {
        // The price is floored before comparing, so a 100.7 price counts as 100 against the
        // balance.
        price = Math.Floor(Vellafen.GetPrice(amount));
        return MainCurrency >= price;
    }

    public void UpgradeMainHero(int amount)
    {
        // The main hero's level is saved under hero id 0.
        GameSave.SetHeroLevel(0, GameSave.GetHeroLevel(0) + amount);
        UpdateData(GameProperty.TapDamage);
    }

    public bool CheckIsTimeTravelUnlocked()
    {
        // Either main-hero level 400 or a hired hero with id 10 or higher unlocks time travel.
        return Vellafen.Level >= 400 || HighestHeroId >= 10;
    }

    public bool CheckHeroPrice(int id, int amount, out double price)
    {
        // Any lookup or pricing exception is logged and reported as not affordable, with price 0.
        try
        {
            price = Math.Floor(HeroDic[id].GetPrice(amount));
            return MainCurrency >= price;
        }
        catch (Exception e)
        {
            price = 0;
            Debug.Log(e.Message);
            return false;
        }
    }

    public bool CheckHeroEvolvePrice(int id, out double price)
    {
        // The evolve cost comes from the Hero and is floored before comparing.
        price = Math.Floor(HeroDic[id].EvolveCost);
        return MainCurrency >= price;
    }

    public int CheckHeroUpgradableLevel(int id)
    {
        return HeroDic[id].GetUpgradableLevel(MainCurrency);
    }

    public void UpgradeHero(int id, int amount)
    {
        // The level before the upgrade is kept so a first purchase, from level 0, can be detected.
        int level = GameSave.GetHeroLevel(id);
        GameSave.SetHeroLevel(id, level + amount);
        // Tracks the highest hero id ever bought in the save.
        if (id > GameSave.HighestHero)
        {
            GameSave.HighestHero = id;
        }
        HeroData data;
        // Ids missing from the table get their level saved but no tank and no recalculation.
        if (HeroDataDic.TryGetValue(id, out data))
        {
            if (level == 0) { ActivateHero(data); } //第一次購買時建立戰士
            UpdateData(GameProperty.HeroDamage, id);
        }
    }

    public void EvolveHero(int heroId)
    {
        HeroDic[heroId].Evolve();
        UpdateData(GameProperty.HeroDamage, heroId);
    }

    public void HeroWeaponLevelUp(int id)
    {
        UpdateData(GameProperty.HeroDamage, id);
    }

    public void UpdateAllHeroDamage()
    {
        // Reads the static field directly, so HeroDataDic must already be loaded, as
        // InitDataCenter ensures. It walks ids 1 through the table count minus one.
        for (int id = 1; id < heroDataDic.Count; id++)
        {
            UpdateData(GameProperty.HeroDamage, id);
        }
    }

    public bool CheckArtifactPrice(out long price)
    {
        int count = artifactsList.Count;
        // The price of the next draw depends only on how many artifacts are owned.
        price = GameSetting.GetNextArtifactPrice(count);
        return Relics >= price;
    }

    public bool CheckArtifactUpgradePrice(int id, out long price)
    {
        ArtifactData data;
        if (ArtifactDataDic.TryGetValue(id, out data))
        {
            int level = GameSave.GetArtifactLevel(id);
            // Upgrade cost uses the current saved level and the artifact's two cost coefficients;
            // unknown ids report price 0 and false.
            price = GameSetting.GetArtifactUpgradePrice(level, data.CostCoX, data.CostCoY);
            return Relics >= price;
        }
        price = 0;
        return false;
    }

    public bool CheckSellArtifactPrice(int id, out long price, out long back)
    {
        // Selling costs premium currency, priced by the owned count, while the relics returned
        // depend on the artifact's level.
        price = GameSetting.GetArtifactSellPrice(artifactsList.Count);
        back = GetRelicsBackFromArtifact(id);
        return PremiumCurrency >= price;
    }

    public long GetRelicsBackFromArtifact(int id)
    {
        ArtifactData data;
        if (ArtifactDataDic.TryGetValue(id, out data))
        {
            int level = GameSave.GetArtifactLevel(id);
            // Relics refunded for this artifact, based on its level and the owned count; 0 for ids
            // not in the table.
            return GameSetting.GetArtifactReturnValue(level, artifactsList.Count, data.CostCoX, data.CostCoY);
        }
        return 0;
    }

    public void SellArtifact(int id)
    {
        // The artifact is removed and its saved level zeroed before its effect is taken out and
        // the affected values are recalculated.
        artifactsList.Remove(id);
        GameSave.SetArtifactLevel(id, 0);
        ArtifactData data = ArtifactDataDic[id];
        artifactEffect.SellArtifact(data);
        UpdateDataByArtifact(data.AffectedProperty, data.AffectedId);
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The list already lost the sold id, so one is added back to log the count before
        // salvaging.
        parameters.Add("Artifacts_before_salvaging: ", (artifactsList.Count + 1).ToString());
        parameters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        parameters.Add("Salvaged_Artifact_ID: ", id.ToString());
        parameters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
        PluginWrapper.Instance.LogFlurryEvent("Salvage_Artifact", parameters);
    }

    /// <summary>
    /// Draws one artifact not yet owned and applies it at level 1. Returns null when every artifact
    /// is owned.
    /// </summary>
    public ArtifactData PurchaseArtifact()
    {
        List<ProbabilitySet> probablitySetList = new List<ProbabilitySet>();
        foreach (KeyValuePair<int, ArtifactData> kvp in ArtifactDataDic)
        {
            if (!artifactsList.Contains(kvp.Key))
            {
                probablitySetList.Add(kvp.Value);
            }
        }
        if (probablitySetList.Count > 0)
        {
            // The draw is seeded from the saved seed and the seed is advanced afterwards, so each
            // draw uses a new seed.
            int id = Calculation.GetRandomIdInSet(probablitySetList, GameSave.ArtifactRandomSeed);
            artifactsList.Add(id);
            GameSave.SetArtifactLevel(id, 1);
            // The 1-based purchase order is saved and copied onto the table entry, so a restart
            // rebuilds artifactsList in the same order.
            int order = artifactsList.Count;
            GameSave.SetArtifactOrder(id, order);
            ArtifactDataDic[id].PurchaseOrder = order;
            ArtifactData data = ArtifactDataDic[id];
            UpdateArtifact(data);
            UpdateDataByArtifact(data.AffectedProperty, data.AffectedId);
            GameSave.ArtifactRandomSeed++;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The list now includes the new artifact, so one is subtracted for the count before
            // drawing.
            parameters.Add("Artifacts_before_drawing: ", (artifactsList.Count - 1).ToString());
            parameters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
            parameters.Add("Drawn_Artifact_ID: ", id.ToString());
            parameters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
            PluginWrapper.Instance.LogFlurryEvent("Draw_Artifact", parameters);
            return data;
        }
        Debug.Log("No Available Artifacts");
        return null;
    }

    public void UpgradeArtifact(int id)
    {
        // The level is raised in the save first, because UpdateArtifact reads it back from there.
        GameSave.SetArtifactLevel(id, GameSave.GetArtifactLevel(id) + 1);
        ArtifactData data = ArtifactDataDic[id];
        UpdateArtifact(data);
        UpdateDataByArtifact(data.AffectedProperty, data.AffectedId);
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        parameters.Add("Drawn_Artifact_ID: ", id.ToString());
        parameters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
        PluginWrapper.Instance.LogFlurryEvent("Upgrade_Artifact", parameters);
    }

    public bool CheckActiveSkillPrice(int id, out double price)
    {
        // Reads the cached ActiveSkill price; the id must already have an entry from
        // UpdateActiveSkillData.
        price = ActiveSkillDynamicData[id].Price;
        return MainCurrency >= price;
    }

    public void UpgradeActiveSkill(int id)
    {
        GameSave.SetActiveSkillLevel(id, GameSave.GetActiveSkillLevel(id) + 1);
        // Rebuilds only this skill's runtime entry.
        UpdateData(GameProperty.ActiveSkill, id);
    }

    public bool CheckPassiveSkillPrice(int heroId, int id, out double price)
    {
        // The unlock level comes from how many skills the hero already owns: the first skill uses
        // PassiveUnlockLevel[0], and so on. The price is five times the hero's upgrade price at
        // that level.
        int unlockLevel = GameSetting.PassiveUnlockLevel[HeroDic[heroId].OwnedSkill.Count];
        price = HeroDic[heroId].GetPriceAtLevel(unlockLevel) * 5;
        return MainCurrency >= price;
    }

    public void PurchasePassiveSkill(int heroID, int skillTypeId, int index)
    {
        // The unlock is saved by the skill's index on the hero, and OwnedSkill stores the skill
        // type id.
        GameSave.UnlockPassiveSkill(heroID, index);
        HeroDic[heroID].OwnedSkill.Add(skillTypeId);
        // A dead hero gets the skill recorded but its effect is not applied until passive data is
        // rebuilt.
        ExecutePassiveSkill(heroID, skillTypeId, index, HeroDic[heroID].IsAlive);
        UpdateData(PassiveSkillTypeDataDic[skillTypeId].AffectedProperty, heroID);
    }

    public bool CheckReviveCost(int heroId, out long cost, float discount)
    {
        // Revive cost for the hero's dead time, reduced by the discount and rounded up. For
        // example, a cost of 10.2 with a 0.5 discount gives 5.1, rounded up to 6.
        cost = PGMath.CeilToLong(GameSetting.GetReviveCost(HeroDic[heroId].DeadTime) * (1f - discount));
        return PremiumCurrency >= cost;
    }

    public bool CheckShopItemPrice(int id, out int price)
    {
        price = 0;
        ShopItemData data;
        if (ShopItemDic.TryGetValue(id, out data))
        {
            // Only gem-priced items are checked against the balance. Any other currency returns
            // true with price 0, and unknown ids return false.
            if (data.CurrencyType == ShopCurrency.Gem)
            {
                price = GetStorePrice(id);
                return PremiumCurrency >= price;
            }
            return true;
        }
        return false;
    }

    public int TryGetFreeUpgradeTime()
    {
        // Needs a known server time (not -1) and a successful roll against FreeUpgradeChance.
        if (InGameTimer.ServerTime != -1 && UnityEngine.Random.Range(0f, 1f) <= GameSetting.FreeUpgradeChance)
        {
            // The integer Random.Range excludes its upper bound, so the duration runs from the
            // minimum up to one below the maximum. The save stores the end time, server time plus
            // duration.
            int duration = UnityEngine.Random.Range(GameSetting.FreeUpgradeMinTime, GameSetting.FreeUpgradeMaxTime);
            GameSave.FreeUpgradeTime = InGameTimer.ServerTime + duration;
            return duration;
        }
        return -1;
    }

    public long GetPrestigeBonus(bool realTravel)
    {
        long heroLevelBonus, stageCompletionBonus, fullTeamBonus, portionBonus;
        // Overload for callers that want only the total.
        return GetPrestigeBonus(out heroLevelBonus, out stageCompletionBonus, out fullTeamBonus, out portionBonus, realTravel);
    }

    public long GetPrestigeBonus(out long heroLevelBonus, out long stageCompletionBonus, out long fullTeamBonus, out long portionBonus, bool realTravel)
    {
        bool isFullTeamAlive = true;
        int totalHeroLevel = 0;
        // Only available heroes count towards the level total and the full-team check, so heroes
        // not hired yet do not break the full-team bonus.
        foreach (KeyValuePair<int, Hero> kvp in HeroDic)
        {
            if (kvp.Value.IsAvaliable)
            {
                totalHeroLevel += kvp.Value.Level;
                isFullTeamAlive = isFullTeamAlive && kvp.Value.IsAlive;
            }
        }
        // A relic multiplier shared by both base bonuses: the store's permanent multiplier times
        // one plus the artifact prestige modifier.
        float relicModifier = GameSave.StoreRelicsPermanentMultiplier * (1f + artifactEffect.PrestigeRelicBonusModifier);
        heroLevelBonus = PGMath.CeilToLong(GameSetting.GetPrestigeHeroLevelBonus(totalHeroLevel) * relicModifier);
        stageCompletionBonus = PGMath.CeilToLong(GameSetting.GetPrestigeStageCompletionBonus(CurrentStage.CurrentRound) * relicModifier);
        // A real time travel with at least one potion doubles the stage part.
        if (realTravel && timeTravelPotion > 0)
        {
            portionBonus = stageCompletionBonus;
        }
        else
        {
            portionBonus = 0;
        }
        // If all available heroes are alive, the two base bonuses are paid again. For example,
        // hero 100 plus stage 50 plus team 150 plus potion 50 gives 350.
        fullTeamBonus = isFullTeamAlive ? heroLevelBonus + stageCompletionBonus : 0;
        return heroLevelBonus + stageCompletionBonus + fullTeamBonus + portionBonus;
    }

    public void OfflineRevive(int duration)
    {
        // Each hero applies the offline duration to its own revive timer.
        foreach (KeyValuePair<int, Hero> kvp in HeroDic)
        {
            kvp.Value.OfflineRevive(duration);
        }
    }

    public DeadDataSet GetDeadDataDiffence(int heroId)
    {
        // Returns how much each snapshot value has changed since the hero's death: the stored
        // value minus the current one, or all zeros when no snapshot exists.
        if (DeadDataDic.ContainsKey(heroId))
        {
            DeadDataSet deadData = DeadDataDic[heroId];
            return new DeadDataSet(deadData.TapDamage - GetTapDamage(), deadData.GoldModifier - GoldDropMultiplier, deadData.CriticalDamageModifier - criticalDamageModifier);
        }
        return new DeadDataSet(0, 0, 0);
    }

    public void SetDeadData(int heroId)
    {
        // Overwrites any earlier snapshot for this hero.
        DeadDataDic[heroId] = new DeadDataSet(GetTapDamage(), GoldDropMultiplier, criticalDamageModifier);
    }

    private void GenerateAllHeroes()
    {
        foreach (KeyValuePair<int, HeroData> kvp in HeroDataDic)
        {
            // Id 0 is the main hero, built separately by BuildMainHero.
            if (kvp.Key == 0)
            {
                continue;
            }
            int level = GameSave.GetHeroLevel(kvp.Key); //讀出存檔英雄的等級
            // Every hero gets a Hero entry, even at level 0, so later lookups by id succeed. The
            // entry must exist before ActivateHero, which reads heroDic[data.Id].
            heroDic[kvp.Key] = new Hero(kvp.Key, level, kvp.Value); //把JSON內建的資料放到平台
            if (level > 0) { ActivateHero(kvp.Value); } //如果大於0級,則建立一個戰士的機械人
        }
        // Assumes the hero table has an entry with key 0.
        BuildMainHero(HeroDataDic[0]); //為TAP這個動作先產生一個機械人
    }

    private void BuildMainHero(HeroData data)
    {
        int id = data.Id;
        int level = GameSave.GetHeroLevel(id);
        // The main hero's level is read from the save under its table id.
        vellafen = new MainHero(id, level, data);

        GameObject mainObj = new GameObject();
        mainObj.name = "MainTank";
        MainTank mainTank = mainObj.AddComponent<MainTank>();
        // Only the first effect, explosion and attack speed entries are used when the tank is
        // created.
        mainTank.Activate(data.Id, "Prefab/Effect/PassiveSkills/" + data.EffectName[0], "Prefab/Effect/PassiveSkills/" + data.ExplosionName[0],  data.AttackSpeed[0], data.PathType);
        // Both attack animation events are routed to TankCenter, which must exist by now.
        mainTank.OnAttackAnimationStart.AddListener(TankCenter.Instance.Attack);
        mainTank.OnAttackAnimationHit.AddListener(TankCenter.Instance.TankHit);
        vellafen.SetAnimationHandler(mainTank);
    }

    private void ActivateHero(HeroData data)
    {
        GameObject tankObj = new GameObject();
        tankObj.name = "Tank" + data.Id;
        Tank tank = tankObj.AddComponent<Tank>();
        tankObj.transform.position = data.GlobalEmitPoint;
        // Hero tanks are placed at the table's emit point and parented under the "TankEmitter"
        // container.
        tankObj.transform.SetParent(ContainerManager.Instance.GetContainerByName("TankEmitter"));
        tank.OnAttackAnimationStart.AddListener(TankCenter.Instance.Attack);
        tank.OnAttackAnimationHit.AddListener(TankCenter.Instance.TankHit);
        tank.Activate(data.Id, data.AttackPeroidOffset, data.AttackFrequency[0], "Prefab/Effect/PassiveSkills/" + data.EffectName[0], "Prefab/Effect/PassiveSkills/" + data.ExplosionName[0], data.AttackSpeed[0], data.PathType);

        // Links the new tank to the existing Hero entry and updates HighestHeroId.
        heroDic[data.Id].Activate(tank);
        HighestHeroId = Mathf.Max(HighestHeroId, data.Id);
    }

    public bool CheckEnoughCurrency(Currency currency, long price)
    {
        // Weapon points and potions are not handled; any currency outside these four returns
        // false.
        switch (currency)
        {
            case Currency.Coin:
                return mainCurrency >= price;
            case Currency.Gem:
                return premiumCurrency >= price;
            case Currency.Key:
                return relics >= price;
            case Currency.TournamentPoint:
                return tournamentPoint >= price;
            default: return false;
        }
    }

    public string GetCurrency(Currency currency, bool unitIcon)
    {
        switch (currency)
        {
            case Currency.Coin:
                // Optional currency icon followed by the formatted balance; unhandled currencies
                // give an empty string.
                return (unitIcon ? Configuration.MainCurrencyIcon : string.Empty) + ((double)mainCurrency).ToDecimalDisplay();
            case Currency.Gem:
                return (unitIcon ? Configuration.PremiumCurrencyIcon : string.Empty) + ((long)premiumCurrency).ToDecimalDisplay();
            case Currency.Key:
                return (unitIcon ? Configuration.RelicsIcon : string.Empty) + ((long)relics).ToDecimalDisplay();
            case Currency.TournamentPoint:
                return (unitIcon ? Configuration.TournamentPointIcon : string.Empty) + ((long)tournamentPoint).ToDecimalDisplay();
            default: return string.Empty;
        }
    }

#region Artifact
    /// <summary>
    /// Rebuilt from scratch by RestorePurchasedArtifactData, so InitDataCenter must run before any
    /// getter that reads it.
    /// </summary>
    private ArtifactDynamicData artifactEffect;
    public ArtifactDynamicData ArtifactEffect { get { return artifactEffect; } }
#endregion
#region PassiveSkill
    /// <summary>
    /// Replaced on every RestorePurchasedPassiveSkillData call, which drops earlier effects before
    /// they are reapplied.
    /// </summary>
    private PassiveSkillDynamicData passiveSkillEffect;
    public PassiveSkillDynamicData PassiveSkillEffect { get { return passiveSkillEffect; } }
#endregion
#region Customization
    /// <summary>
    /// Created by RestoreCustomizationEffect and then extended by PurchaseCustomizationPart.
    /// </summary>
    private CustomizationDynamicData customizationEffect;
    public CustomizationDynamicData CustomizationEffect { get { return customizationEffect; } }
#endregion

    public Dictionary<int, ActiveSkill> ActiveSkillDynamicData { get { return activeSkillDynamicData; } }

    //The Bonus Variable, sounds much more general
    private float criticalDamageModifier;
    /// <summary>
    /// Cached critical values, set by UpdateCriticalDamageModifier and UpdateCriticalChance and
    /// used on every tap.
    /// </summary>
    private float criticalChance;

    /// <summary>
    /// Gold multipliers and chest chance cached by their Update methods, so taps and enemy spawns
    /// do not recompute them.
    /// </summary>
    private float monsterGoldMultiplier;
    private float bossGoldMultiplier;
    private float treasureGoldMultiplier;
    private float treasureChance;
    private float activeTapDamageModifier;
    private float activeWeakPointDamageModifier;
    private float activeGoldDropModifier;
    private float activeForceMonsterGoldPrecentage;

    /// <summary>
    /// Set through GestureDPSModifier, which folds it into DPSMultipler and recalculates all
    /// damage.
    /// </summary>
    private float gestureDPSModifier;

    public float TreasureGoldMultiplier { get { return treasureGoldMultiplier; } }
    public float BossGoldMultiplier { get { return bossGoldMultiplier; } }
    public float MonsterGoldMultiplier { get { return monsterGoldMultiplier; } }
    public float CriticalDamageModifier { get { return criticalDamageModifier; } }
    public float CriticalChance { get { return criticalChance; } }
    public float TreasureChance { get { return treasureChance; } }

    private void RestoreCustomizationEffect()
    {
        // A new effect object each time, so calling this again does not apply owned parts twice.
        customizationEffect = new CustomizationDynamicData();
        foreach(CustomizationContentData customization in CustomizationContentDic.Values)
        {
            // VellafenCustomization must be loaded before InitDataCenter runs. It is indexed by
            // SaveCode.
            if (Instance.VellafenCustomization[customization.SaveCode])
            {
                customizationEffect.ExecuteEffect(customization);
            }
        }
    }

    public void PurchaseCustomizationPart(CustomizationContentData data)
    {
        // Applies the effect and recalculates the affected property. It does not set the part's
        // bit in VellafenCustomization.
        CustomizationEffect.ExecuteEffect(data);
        UpdateData(data.Effect);
    }

    public void UpdateHeroRelatedData(int heroId)
    {
        // Passive effects are rebuilt from scratch, so a hero that died or revived adds or drops
        // its skills.
        RestorePurchasedPassiveSkillData();
        Hero hero = HeroDic[heroId];
        List<GameProperty> properties = new List<GameProperty>();
        UpdateData(GameProperty.TotalDPS);
        properties.Add(GameProperty.TotalDPS);
        for (int i = 0; i < hero.OwnedSkill.Count; i++)
        {
            // Each affected property is recalculated once, even when several skills share it;
            // TotalDPS was already done.
            GameProperty affectedProperty = PassiveSkillTypeDataDic[hero.OwnedSkill[i]].AffectedProperty;
            if (!properties.Contains(affectedProperty))
            {
                properties.Add(affectedProperty);
                UpdateData(affectedProperty, heroId);
            }
        }
    }

    private void UpdateAllActiveSkillData()
    {
        // Fills activeSkillDynamicData for every skill in the table.
        for (int i = 0; i < ActiveSkillList.Count; i++)
        {
            UpdateActiveSkillData(ActiveSkillList[i]);
        }
    }

    private void UpdateActiveSkillData(int id)
    {
        ActiveSkillData data = ActiveSkillDataDic[id];
        int level = GameSave.GetActiveSkillLevel(data.Id);
        // Cost is InitCost × CostModifier^level, rounded up; value is InitValue + (level - 1) ×
        // Power. For example, cost 100, modifier 1.5 and level 2 give 225; init 10, power 2 and
        // level 3 give 14.
        activeSkillDynamicData[id] = new ActiveSkill(data.Id, level, Math.Ceiling(data.InitCost * Math.Pow(data.CostModifier, level)),
                                                    data.InitValue + (level - 1) * data.Power, data.EffectPeroid * (1 + GetActiveSkillDurationModifier(id)),
                                                    data.CoolDownDuration * (1 + GetActiveSkillCoolDownModifier(id)), data.UnLockLevel);
    }

    /// <summary>
    /// Same formula as UpdateActiveSkillData but for any level, without storing the result; useful
    /// for showing the next level.
    /// </summary>
    public ActiveSkill GetActiveSkillAtLevel(int id, int level)
    {
        ActiveSkillData data = ActiveSkillDataDic[id];
        return new ActiveSkill(data.Id, level, Math.Ceiling(data.InitCost * Math.Pow(data.CostModifier, level)),
                                                    data.InitValue + (level - 1) * data.Power, data.EffectPeroid * (1 + GetActiveSkillDurationModifier(id)),
                                                    data.CoolDownDuration * (1 + GetActiveSkillCoolDownModifier(id)), data.UnLockLevel);
    }

    //check all own artifact and fetch its effect
    private void RestorePurchasedArtifactData()
    {
        artifactEffect = new ArtifactDynamicData();
        List<ArtifactData> sortedArtifact = new List<ArtifactData>(ArtifactDataDic.Values);
        // Sorting by the saved PurchaseOrder makes UpdateArtifact append owned ids to
        // artifactsList in buying order.
        sortedArtifact.Sort((x, y) => x.PurchaseOrder.CompareTo(y.PurchaseOrder));
        foreach (ArtifactData data in sortedArtifact)
        {
            UpdateArtifact(data);
        }
        // Refresh runs once after every owned artifact is applied.
        ArtifactEffect.Refresh();
    }

    /// <summary>
    /// Overload that looks up the artifact by id and applies it as the ArtifactData overload does.
    /// </summary>
    private void UpdateArtifact(int id)
    {
        UpdateArtifact(ArtifactDataDic[id]);
    }

    private void UpdateArtifact(ArtifactData data)
    {
        int id = data.Id;
        int level = GameSave.GetArtifactLevel(id);
        // Artifacts at level 0 are not owned and are skipped. An owned id is added to the list
        // once, and its effect is applied at its current level.
        if (level > 0)
        {
            if (!artifactsList.Contains(id))
            {
                artifactsList.Add(id);
            }
            artifactEffect.UpdateArtifactEffect(data, level);
        }
    }

    //check all own passive skill and fetch its effect
    private void RestorePurchasedPassiveSkillData()
    {
        // A new effect object, and OwnedSkill reset for each available hero, so skills are never
        // counted twice.
        passiveSkillEffect = new PassiveSkillDynamicData();
        foreach(var kvp in HeroDic)
        {
            if (kvp.Value.IsAvaliable)
            {
                HeroDic[kvp.Key].OwnedSkill = new List<int>();
                for (int skillId = 0; skillId < kvp.Value.Data.Skills.Count; skillId++)
                {
                    // The save is checked by skill index, while OwnedSkill stores the skill type
                    // id at that index.
                    if (GameSave.VerifyPassiveSkill(kvp.Key, skillId))
                    {
                        HeroDic[kvp.Key].OwnedSkill.Add(kvp.Value.Data.Skills[skillId]);
                        ExecutePassiveSkill(kvp.Key, kvp.Value.Data.Skills[skillId], skillId, kvp.Value.IsAlive);
                    }
                }
            }
        }
    }

    private void ExecutePassiveSkill(int heroId, int skillId, int skillIndex, bool isAlive)
    {
        PassiveSkillTypeData passiveSkill;
        // Unknown skill types and dead heroes add nothing. The value comes from the hero's table
        // SkillValues at the same index.
        if (PassiveSkillTypeDataDic.TryGetValue(skillId, out passiveSkill) && isAlive)
        {
            float value = HeroDataDic[heroId].SkillValues[skillIndex];
            passiveSkillEffect.ExecutePassiveEffect(passiveSkill, heroId, value);
        }
    }

    private void UpdateDataByArtifact(GameProperty type, int affectedId)
    {
        // An artifact change recalculates its own property and then all damage.
        UpdateData(type, affectedId);
        UpdateData(GameProperty.AllDamage);
    }

    public void UpdateData(GameProperty type)
    {
        // Passes -1 as the id. The HeroDamage and ActiveSkill cases need a real id, so they are
        // reached only through the private overload.
        UpdateData(type, -1);
    }

    //影響數據的計算公式
    private void UpdateData(GameProperty type, int id)
    {
        // Dispatches a changed property to only the recalculations it needs. Properties not listed
        // here do nothing.
        switch (type)
        {
            case GameProperty.TapDamage:
                UpdateMainHeroInfo();
                break;
            case GameProperty.HeroDamage:
                // The single-hero path, which also updates the top-four list. Team total and tap
                // damage follow because tap damage includes TotalHeroDPS.
                UpdateHeroInfo(HeroDic[id]);
                UpdateTotalHeroDPS();
                UpdateMainHeroInfo();
                break;
            case GameProperty.HeroesDamage:
            // All heroes are recalculated before the total, and the total before tap damage, in
            // that order.
            case GameProperty.AllDamage:
            case GameProperty.TotalDPS:
                UpdatePurchasedHeroInfo();
                UpdateTotalHeroDPS();
                UpdateMainHeroInfo();
                break;
            case GameProperty.DamageOnBoss:
                // Boss multipliers feed both hero and tap boss damage; non-boss totals do not
                // change.
                UpdatePurchasedHeroInfo();
                UpdateMainHeroInfo();
                break;
            case GameProperty.WeakPoint:
            case GameProperty.WeakPointDamage:
                UpdateMainHeroInfo();
                break;
            case GameProperty.CriticalDamage:
                UpdateCriticalDamageModifier();
                break;
            case GameProperty.CriticalChance:
                UpdateCriticalChance();
                break;
            case GameProperty.GoldAmount:
                UpdateMonsterGoldModifier();
                break;
            case GameProperty.BossGoldAmount:
                UpdateBossGoldModifier();
                break;
            case GameProperty.ChestGoldAmount:
                UpdateChestGoldModifier();
                break;
            case GameProperty.ChestChance:
                UpdateChestChance();
                break;
            case GameProperty.ActiveSkill:
                // Rebuilds one skill's runtime data; id must be a real skill id.
                UpdateActiveSkillData(id);
                break;
            case GameProperty.StageMonster:
            case GameProperty.BossLife:
                // Monster count or boss life changes go to the stage and then to the stage bar.
                CurrentStage.UpdateInfo();
                MainUIController.Instance.UpdateStageBar();
                break;
            case GameProperty.UpgradeCost:
                UpdatePurchasedHeroInfo();
                break;
        }
    }

    private void UpdateTotalHeroDPS()
    {
        TotalHeroDPS = 0;
        TotalHeroBossDPS = 0;
        // Only alive heroes add to both totals.
        foreach (KeyValuePair<int, Hero> kvp in heroDic)
        {
            if (kvp.Value.IsAlive)
            {
                TotalHeroDPS += kvp.Value.Damage;
                TotalHeroBossDPS += kvp.Value.BossDamage;
            }
        }

        if (OnHeroDPSUpdated != null) { OnHeroDPSUpdated(TotalHeroDPS); }
    }

    private void GenerateTopDPSTank()
    {
        mTopDPSTank = new List<TankDPS>();
        mTopTankDic = new Dictionary<int, TankDPS>();
        List<Hero> heroList = new List<Hero>(HeroDic.Values);
        // Sorted by damage, highest first, so the first four alive heroes become the list.
        heroList.Sort((Hero x, Hero y) => y.Damage.CompareTo(x.Damage));
        for (int i = 0; i < heroList.Count && mTopDPSTank.Count < 4; i ++)
        {
            if (heroList[i].IsAlive)
            {
                TankDPS newTankDPS = new TankDPS(heroList[i].Id, heroList[i].Damage);
                mTopDPSTank.Add(newTankDPS);
                mTopTankDic[newTankDPS.Id] = newTankDPS;
            }
        }
    }

    private void UpdateTopDPSTank(int id, double dps)
    {
        TankDPS newTankDPS = new TankDPS(id, dps);
        // The hero is already listed: its shared entry gets the new DPS and the list is re-sorted.
        if(TopDPSTank.Contains(newTankDPS))
        {
            mTopTankDic[id].DPS = dps;
            TopDPSTank.Sort((TankDPS x, TankDPS y) => y.DPS.CompareTo(x.DPS));
        }else if (mTopDPSTank.Count < 4)
        {
            // With a free slot the hero is added; -1 tells TankCenter that no hero is being
            // replaced.
            mTopDPSTank.Add(newTankDPS);
            mTopTankDic[id] = newTankDPS;
            TopDPSTank.Sort((TankDPS x, TankDPS y) => y.DPS.CompareTo(x.DPS));
            TankCenter.Instance.UpdateTankInstanceMapping(-1, id);
        }
        else
        {
            // With the list full, the hero replaces the lowest entry only when its DPS is strictly
            // higher. The replaced id is dropped from the map and TankCenter remaps that tank to
            // the new hero.
            int lastIdx = TopDPSTank.Count - 1;
            if (dps > TopDPSTank[lastIdx].DPS)
            {
                int preId = TopDPSTank[lastIdx].Id;
                TopDPSTank[lastIdx] = newTankDPS;
                mTopTankDic.Remove(preId);
                mTopTankDic[newTankDPS.Id] = newTankDPS;
                TopDPSTank.Sort((TankDPS x, TankDPS y) => y.DPS.CompareTo(x.DPS));
                TankCenter.Instance.UpdateTankInstanceMapping(preId, id);
            }
        }
    }

    //update all purchased hero info
    public void UpdatePurchasedHeroInfo()
    {
        double baseDamage, damage;
        // Factors shared by every hero: the all-damage multiplier, artifact hero damage and the
        // DPS multiplier.
        double artifactModifier = AllDamageMultiplier * (1f + artifactEffect.HeroDamageModifier) * DPSMultipler;
        double onBossModifier = 1f + passiveSkillEffect.AllDamageOnBossModifier;
        double nextDamage;
        foreach (KeyValuePair<int, Hero> kvp in heroDic)
        {
            kvp.Value.UpdateInfo();
            // Per hero, passive, power core and weapon modifiers, times the weapon collection
            // factor max(1, level × 5): level 0 gives 1 and level 3 gives 15.
            baseDamage = kvp.Value.BaseDamage * (1 + passiveSkillEffect.HeroDamageModifiers(kvp.Key)) * artifactModifier * 
                (1 + GameSave.GetPowerCoreDamageModifier(kvp.Key)) * (1 + GameSave.GetWeaponModifier(kvp.Key)) * Math.Max(1, GameSave.WeaponCollectionLevel * 5f);
            nextDamage = kvp.Value.NextBaseDamage * (1 + passiveSkillEffect.HeroDamageModifiers(kvp.Key)) * artifactModifier * 
                (1 + GameSave.GetPowerCoreDamageModifier(kvp.Key)) * (1 + GameSave.GetWeaponModifier(kvp.Key)) * Math.Max(1, GameSave.WeaponCollectionLevel * 5f);
            // Boss damage is the same value times the passive boss modifier.
            damage = baseDamage * onBossModifier;
            // The third value is the gain from the next level, the next-level damage minus the
            // current damage, rounded.
            kvp.Value.SetDamage(Math.Round(baseDamage), Math.Round(damage), Math.Round(nextDamage - baseDamage));
        }
    }

    private void UpdateHeroInfo(Hero hero)
    {
        hero.UpdateLevel();    //upgrade level checking
        // Same factors as UpdatePurchasedHeroInfo, combined into a single float before being
        // applied.
        float artifactModifier = (1 + passiveSkillEffect.HeroDamageModifiers(hero.Id)) * AllDamageMultiplier * (1f + artifactEffect.HeroDamageModifier) * 
            DPSMultipler * (1 + GameSave.GetPowerCoreDamageModifier(hero.Id)) * (1 + GameSave.GetWeaponModifier(hero.Id)) * Math.Max(1, GameSave.WeaponCollectionLevel * 5f);
        double baseDamage = hero.BaseDamage * artifactModifier;
        double deltaDamage = (hero.NextBaseDamage - hero.BaseDamage) * artifactModifier;
        double bossDamage = baseDamage * (1 + passiveSkillEffect.AllDamageOnBossModifier);
        hero.SetDamage(Math.Round(baseDamage), Math.Round(bossDamage), Math.Round(deltaDamage));
        // The top-four list is updated only from the per-hero path. A full refresh through
        // UpdatePurchasedHeroInfo leaves it unchanged. As in GenerateTopDPSTank, only a hero that
        // is alive takes a tank: a weapon draw also updates heroes not hired yet, which have none.
        if (hero.IsAlive) UpdateTopDPSTank(hero.Id, hero.Damage);
    }

    private void UpdateMainHeroInfo()
    {
        vellafen.UpdateLevel(); //upgrade level checking
        // Multipliers for tap damage before boss bonuses: passive, all-damage, artifact, active
        // skill, power core slot 0 and customization.
        double heroModifierWithoutBoss = (1f + passiveSkillEffect.TapDamageModifier) * AllDamageMultiplier * (1f + artifactEffect.TapDamageModifier) * (1f + ActiveTapDamageModifier) 
            * (1 + GameSave.GetPowerCoreDamageModifier(0)) * (1 + CustomizationEffect.TapDamageModifier);
        // Tap damage includes TotalHeroDPS times the passive tap-from-DPS fraction, so the team
        // total must be current.
        double baseDamage = (vellafen.BaseDamage * (1f + passiveSkillEffect.AllDamageModifier) + TotalHeroDPS * passiveSkillEffect.TapDamageOfDPSModifier) * heroModifierWithoutBoss;
        double nextDamage = (vellafen.NextBaseDamage * (1f + passiveSkillEffect.AllDamageModifier) + TotalHeroDPS * passiveSkillEffect.TapDamageOfDPSModifier) * heroModifierWithoutBoss;
        // The next-level gain leaves out the team DPS part, since leveling the main hero does not
        // change it.
        double deltaDamage = (vellafen.NextBaseDamage - vellafen.BaseDamage) * (1f + passiveSkillEffect.AllDamageModifier) * heroModifierWithoutBoss;
        double bossDamage = baseDamage * (1f + passiveSkillEffect.AllDamageOnBossModifier);
        // Weak-point damage is 50 times the boss tap damage, then scaled by the passive, artifact
        // and active weak-point modifiers.
        double weakpointDamage = bossDamage * 50f * (1 + passiveSkillEffect.WeakPointDamageModifier) * (1 + artifactEffect.WeakPointDamageModifier) * (1f + ActiveWeakPointDamageModifier);
        vellafen.SetDamage(Math.Round(baseDamage), Math.Round(bossDamage), Math.Round(weakpointDamage), Math.Round(deltaDamage));

        if (OnMainHeroDPSUpdated != null) { OnMainHeroDPSUpdated(vellafen.Damage); }
    }

    /*
     * 金幣加成機率 : 基礎機率為1%, 再加上ArtifactEffect.BonusGoldChanceModifier
     */
    private bool IsGoldBonus
    {
        // A 1% base plus the artifact chance; GenerateEnemy uses it to give one enemy ten times
        // the gold.
        get { return (UnityEngine.Random.Range(0f, 1f) < artifactEffect.BonusGoldChanceModifier + 0.010f); }
    }

    private bool IsChestMonster
    {
        // Rolled once per non-boss spawn against the cached chest chance.
        get { return (UnityEngine.Random.Range(0f, 1f) <= treasureChance); }
    }

    public float GetFairyFrequency()
    {
        // A 75 base shortened by the artifact modifier; a 0.5 modifier gives 50.
        return 75 / (1f + ArtifactEffect.FairyFrequencyModifier);
    }

    /*
     * 假設離線期間(最多3天)能持續打出現在有的DPS → 沒考慮到時間衰減, 也不曉得打出來會不會是大絕
     */
    public double CalculateOfflineBonus(int offlineDuration)
    {
        // Estimated DPS: hero total plus tap damage, with one critical roll weighted by the
        // critical chance.
        double dps = TotalHeroDPS + GetTapDamage() * this.GetCriticalModifier() * criticalChance + GetTapDamage() * (1 - criticalChance);
        // Offline time is capped at 259200 seconds. Each kill takes MonsterHp / dps + 0.5 s. For
        // example, 1000 HP at 500 DPS takes 2.5 s, so 100 s earns 40 times the base monster gold.
        return CurrentStage.BaseMonsterGold * Math.Min(offlineDuration, 259200) / (CurrentStage.MonsterHp / dps + 0.5);
    }

    public Enemy CurrentEnemy
    {
        get { return currentEnemy; }
    }

    public Stage CurrentStage
    {
        get { return currentStage; }
    }

    /// <summary>
    /// Uses boss DPS only while a stage exists and is on its boss.
    /// </summary>
    public double CurrentHeroDamage { get { return currentStage != null && currentStage.IsBoss ? TotalHeroBossDPS : TotalHeroDPS; } }
    /// <summary>
    /// Adds the player's own damage from the counter to the heroes' current damage.
    /// </summary>
    public double CurrentTotalDPS { get { return CurrentHeroDamage + UserDPSCounter.Sum; } }

    public float BossTime
    {
        // A 30 s base boss timer, scaled by the artifact modifier; -0.2 gives 24 s.
        get { return 30f * (1 + artifactEffect.BossTimeModifier); }
    }

    private void UpdateUserDPS()
    {
        // Moves the damage collected since the last tick into the counter and starts the next tick
        // at zero.
        UserDPSCounter.Add(totalUserDPS);
        totalUserDPS = 0;
        if (OnTotalDPSUpdated != null) { OnTotalDPSUpdated(UserDPSCounter.Sum); }
    }

    public double GetTapDamage(ref AttackType type)
    {
        // One critical roll decides both the multiplier and the reported attack type.
        var critical = GetCriticalModifier();
        bool isWeaekPoint = type == AttackType.WeakPoint;
        if(critical > 1)
        {
            // Only a roll above 1 counts as critical; a weak-point tap becomes a weak-point
            // critical.
            type = isWeaekPoint ? AttackType.WeakPointCritical : AttackType.Critical;
        }
        return (isWeaekPoint ? GetWeakPointDamage() : GetTapDamage()) * critical;
    }

    public bool TapAttackEnemy(AttackType type, double damage)
    {
        // The forced gold drop happens on every tap, even when the enemy is already dead.
        if (ActiveForceMonsterGoldPerTap)
        {
            ActionController.Instance.DropGold(CurrentEnemy.GoldDropAmount * ActiveForceMonsterGoldPrecentage, UnityEngine.Random.Range(2, 4), false);
        }
        if (CurrentEnemy.Status != EnemyStatus.Dead)
        {
            // Only damage on a living enemy is added to the player's DPS.
            totalUserDPS += damage;
            return CurrentEnemy.GotAttacked(damage, type);
        }
        return false;
    }

    public bool ShadowCloneAttack(float multiplier, Vector3 targetPosition)
    {
        if (CurrentEnemy.Status != EnemyStatus.Dead)
        {
            var damage = GetTapDamage() * multiplier;
            // Shows at most five clone hits; a 3.4 multiplier gives 3.
            var attackCount = Mathf.Min(5, Mathf.RoundToInt(multiplier));
            // The effect is shown with unmultiplied tap damage, while the enemy takes the
            // multiplied amount.
            BattleEffect.Instance.GenerateShadowCloneDamageEffect(GetTapDamage(), targetPosition, targetPosition + new Vector3(0, 2.2f, 0), BattleEffect.DamageLevel.Normal, attackCount);
            totalUserDPS += damage;
            return CurrentEnemy.GotAttacked(damage, AttackType.ActiveSkill);
        }
        return false;
    }

    public bool HeavenlyStrike(float multipier, Vector3 targetPosition)
    {
        if (CurrentEnemy.Status != EnemyStatus.Dead)
        {
            // Tap damage times the multiplier, with no critical roll, shown with a strong camera
            // shake.
            var damage = GetTapDamage() * multipier;
            CameraShaker.Instance.Shake(CameraShaker.IntensityLevel.High);
            BattleEffect.Instance.GenerateDamageEffect(damage, targetPosition, targetPosition + new Vector3(0, 2.2f, 0), BattleEffect.DamageLevel.Advance, 1);
            totalUserDPS += damage;
            return CurrentEnemy.GotAttacked(damage, AttackType.ActiveSkill);
        }
        return false;
    }

    public bool InstantlyKillMonster()
    {
        if (CurrentEnemy.Status != EnemyStatus.Dead)
        {
            CameraShaker.Instance.Shake(CameraShaker.IntensityLevel.High);
            // The enemy is marked for an instant kill and then hit for 1 so that the normal attack
            // path runs; the call returns that hit's result.
            CurrentEnemy.InstantlyKill();
            return CurrentEnemy.GotAttacked(1, AttackType.ActiveSkill);
        }
        return false;
    }

    //玩家傷害
    public bool HeroAttackEnemy(int id, float frequency)
    {
        // Only a living hero's attack counts; a wounded one waits for its revival.
        if (CurrentEnemy.Status != EnemyStatus.Dead && HeroDic[id].IsAlive)
        {
            // Scaled by the attack frequency and not added to the player's DPS counter.
            double damage = GetHeroDamage(id) * frequency;
            return CurrentEnemy.GotAttacked(damage, AttackType.Heroes);
        }
        return false;
    }

    public bool HeroUniqueAttackEnemy(int id)
    {
        // The damage effect is shown before checking whether the enemy is alive.
        double damage = GetUniqueSkillDamage(id);
        BattleEffect.Instance.GenerateDamageEffect(damage,true, 1);
        if (CurrentEnemy.Status != EnemyStatus.Dead)
        {
            return CurrentEnemy.GotAttacked(damage, AttackType.Heroes);
        }
        return false;
    }

    public double GetUniqueSkillDamage(int heroId)
    {
        Hero hero;
        if (HeroDic.TryGetValue(heroId, out hero) && hero.IsAlive)
        {
            // Team DPS scaled by damage, artifact tap and critical modifiers, then times 1000. A
            // dead or unknown hero deals 0.
            return TotalHeroDPS * (1 + AllDamageMultiplier) * (1 + artifactEffect.TapDamageModifier) * (1 + CriticalDamageModifier) * 1000;
        }
        return 0;
    }

    public Hero IsUniqueSkill()
    {
        // No new pick while a unique skill is already playing.
        if (!HeroAnimationHandler.UniqueSkillExecuting)
        {
            return GetUniqueSkillHero();
        }
        return null;
    }

    public void ExecuteUniqueSkill()
    {
        // Each call picks at most one hero and plays its attack.
        Hero hero = IsUniqueSkill();
        if (hero != null)
        {
            hero.UniqueSkillAttack();
        }
    }

    public void InitStage()
    {
        // A new Stage; the game controller gets its background index.
        currentStage = new Stage();
        GameController.Instance.SetStage(currentStage.BackgroundIndex);
    }

    public void QuitBoss()
    {
        // Only a living boss can be quit. Pushing the index to the wave size ends the wave and
        // stops progress.
        if(CurrentEnemy.Type == EnemyType.Boss && CurrentEnemy.Status != EnemyStatus.Dead)
        {
            currentStage.CurrentIndexOfEnemy = EnemyCountInWave;
            GameSave.IsOnProgress = false;
        }
    }

    public Enemy GenerateEnemy(bool isReplace)
    {
        if (isReplace)
        {
            // A replace destroys the old enemy tank before the new one is created.
            currentEnemy.EnemyAnimation.DestroyCurrentTank();
        }

        // Incremented before IsBoss is read, so the stage decides boss or not from the new index.
        currentStage.CurrentIndexOfEnemy++; //我猜是到第N個怪物, N從0~最大值-1
        // Rolled once per spawn; a hit gives this enemy ten times the gold of the chosen type.
        float goldBonus = IsGoldBonus ? 10 : 1;
        EnemyData data;
        if (currentStage.IsBoss)
        {
            data = EnemyDataDic[currentStage.BossId];
            // The boss takes the stage's boss id, HP and gold, with a random number from 1 to 98
            // as its extra data.
            CurrentEnemy.SetEnemy(data.Id, data.Name, new object[] { UnityEngine.Random.Range(1, 99) }, currentStage.BossHp, EnemyType.Boss, currentStage.BossGold * goldBonus);
        }
        else if (IsChestMonster)
        {
            // Chest monsters always use enemy table entry 21 with normal monster HP and chest
            // gold.
            data = EnemyDataDic[21];
            CurrentEnemy.SetEnemy(data.Id, data.Name, null, currentStage.MonsterHp, EnemyType.ChestMonster, currentStage.ChestGold * goldBonus);
        }
        else
        {
            data = EnemyDataDic[currentStage.EnemyId];
            CurrentEnemy.SetEnemy(data.Id, data.Name, null, currentStage.MonsterHp, EnemyType.NormalMonster, currentStage.MonsterGold * goldBonus);
        }
        // One EvilTank per entry in the enemy's TankGroup, placed under the layout group, which is
        // moved to the last sibling.
        EvilTank[] tanks = new EvilTank[data.TankGroup.Length];

        Transform layout = TankCenter.Instance.GetLayoutGroup();
        layout.SetAsLastSibling();
        for(int i = 0; i < data.TankGroup.Length; i++)
        {
            GameObject tankObj = ReuseableObjectManager.Instantiate("Prefab/Character/Enemy", layout);
            tankObj.name = "Enemy";
            EvilTank tank = tankObj.GetComponent<EvilTank>();
            // A reused object may already carry an EvilTank; one is added only when missing.
            if(tank == null)
            {
                tank = tankObj.AddComponent<EvilTank>();
            }
            IndividualEnemyData enemyData;
            // Ids missing from IndividualEnemyDataDic leave the tank with its default data.
            if(IndividualEnemyDataDic.TryGetValue(data.TankGroup[i], out enemyData))
            {
                tank.SetTankData(enemyData);
            }
            tanks[i] = tank;
        }

        currentEnemy.EnemyAnimation.EvilTankTeam = tanks;
        // Visual markers for active gold boosts are switched on only while those boosts are set.
        if(Instance.ActiveGoldDropModifier > 0)
        {
            currentEnemy.EnemyAnimation.SetActiveGoldEffect(true);
        }
        if(Instance.ActiveForceMonsterGoldPerTap)
        {
            currentEnemy.EnemyAnimation.SetActiveForceMonsterGoldEffect(true);
        }
        currentEnemy.EnemyAnimation.Init();
        // The first spawn idles instead of playing the show-up animation.
        if (isFirstTimeGenerateEnemy)
        {
            currentEnemy.EnemyAnimation.Idle();
            isFirstTimeGenerateEnemy = false;
        }
        else
        {
            currentEnemy.EnemyAnimation.ShowUp();
        }

        return CurrentEnemy;
    }

    public void FailToKillBoss()
    {
        Debug.Log("Fail To Kill Boss");
    }

    /// <summary>
    /// The artifact part is cast to int, which drops the fraction (2.7 becomes 2), and the store
    /// count modifier is then added.
    /// </summary>
    public int StageMonsterModifier { get { return (int)artifactEffect.StageMonsterModifier + GameSave.StoreMonsterCountModifier; } }

    /// <summary>
    /// Artifact and customization all-damage fractions, each added to 1 and multiplied.
    /// </summary>
    public float AllDamageMultiplier { get { return (1f + artifactEffect.AllDamageModifier) * (1 + CustomizationEffect.AllDamageModifier); } }
    /// <summary>
    /// Fairy, store and permanent store DPS multipliers, times one plus the gesture modifier.
    /// </summary>
    public float DPSMultipler { get { return GameSave.FairyDPSMultiplier * GameSave.StoreDPSMultiplier * GameSave.StoreDPSPermanentMultiplier * (1 + GestureDPSModifier); } }
    /// <summary>
    /// Shared base for all gold multipliers: passive, artifact and customization gold fractions and
    /// the permanent store gold multiplier.
    /// </summary>
    public float GoldDropMultiplier { get { return (1f + passiveSkillEffect.GoldDropAmountModifier) * (1f + artifactEffect.MonsterGoldModifier) * (1f + CustomizationEffect.GoldDropAmountModifier) * GameSave.StoreGoldPermanentMultiplier; } }

    private void UpdateMonsterGoldModifier()
    {
        monsterGoldMultiplier = GoldDropMultiplier;
    }

    private void UpdateBossGoldModifier()
    {
        // Boss gold adds artifact and customization boss modifiers on top of the base gold
        // multiplier.
        bossGoldMultiplier = GoldDropMultiplier * (1f + artifactEffect.BossGoldModifier) * (1f + CustomizationEffect.BossGoldModifier);
    }

    private void UpdateChestGoldModifier()
    {
        // Chest gold adds passive, artifact and customization chest modifiers on top of the base
        // gold multiplier.
        treasureGoldMultiplier = GoldDropMultiplier * (1f + passiveSkillEffect.TreasureGoldModifier) * (1f + artifactEffect.TreasureGoldModifier) * (1f + CustomizationEffect.TreasureGoldModifier);
    }

    private void UpdateChestChance() //treasure chance base value = 2%
    {
        // With a 0.5 artifact modifier the chance becomes 0.03.
        treasureChance = 0.02f * (1f + artifactEffect.TreasureChanceModifier);
    }

    private void UpdateCriticalDamageModifier()
    {
        // Base 10 plus the passive bonus, scaled by artifact and customization modifiers; this
        // value replaces the damage on a critical hit.
        criticalDamageModifier = ( 10 + passiveSkillEffect.CriticalDamageModifier)
            * (1f + artifactEffect.CriticalDamageModifier) * (1 + CustomizationEffect.CriticalDamageModifier); //critical damage base value = 1000%
    }

    //critical chance base value = 1%
    private void UpdateCriticalChance()
    {
        // A 1% base plus passive and artifact chances, added together and not multiplied.
        criticalChance = 0.01f + passiveSkillEffect.CriticalChanceModifier + artifactEffect.CriticalChanceModifier;
    }

    public override void Save()
    {
        // Currency balances are copied to the save, converted from their ObscuredTypes wrappers.
        GameSave.MainCurrency = mainCurrency;
        GameSave.PremiumCurrency = premiumCurrency;
        GameSave.Relics = relics;
        GameSave.TournamentPoint = tournamentPoint;
        GameSave.WeaponPoints = weaponPoint;
        GameSave.TimeTravelPotion = timeTravelPotion;

        // Each hero's dead time is saved so revive timers carry over.
        foreach (KeyValuePair<int, Hero> kvp in HeroDic)
        {
            GameSave.SetHeroDeadTime(kvp.Value.Id, kvp.Value.DeadTime);
        }

        // Only the first two longs of the customization bits are saved, matching the two that Load
        // reads.
        if(VellafenCustomization.LongValues.Length >= 2)
        {
            GameSave.MainHeroCustomization = VellafenCustomization.LongValues[0];
            GameSave.MainHeroCustomizationExtend = VellafenCustomization.LongValues[1];
        }
    }

    public override void Load()
    {
        // Balances are read back; Load must run before InitDataCenter uses VellafenCustomization.
        mainCurrency = GameSave.MainCurrency;
        premiumCurrency = GameSave.PremiumCurrency;
        relics = GameSave.Relics;
        tournamentPoint = GameSave.TournamentPoint;
        weaponPoint = GameSave.WeaponPoints;
        timeTravelPotion = GameSave.TimeTravelPotion;

        // Rebuilt from exactly two saved longs.
        VellafenCustomization = new PGBitArray(new long[] { GameSave.MainHeroCustomization, GameSave.MainHeroCustomizationExtend });

        #region Recover from Error
        // Cached premium currency and relics are added once and then zeroed so they are not added
        // again.
        if (GameSave.RainCachedPremiumCurrency > 0)
        {
            premiumCurrency += GameSave.RainCachedPremiumCurrency;
            GameSave.RainCachedPremiumCurrency = 0;
        }
        if (GameSave.RainCachedRelics > 0)
        {
            relics += GameSave.RainCachedRelics;
            GameSave.RainCachedRelics = 0;
        }
        #endregion
    }

    protected int skillHero;
    public void TestUniqueSkill()
    {
        // Cycles ids from 1 up to the HeroDic count. With 30 heroes, skillHero 0 gives id 1 and
        // skillHero 30 gives id 1 again.
        int heroId = (skillHero % Instance.HeroDic.Count) + 1;
        Instance.HeroDic[heroId].UniqueSkillAttack();
        skillHero++;
    }
}
