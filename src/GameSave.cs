/*
 * Keeps the player's game state as separate keys in ObscuredPrefs, the anti-cheat prefs store from
 * CodeStage.AntiCheat, and exposes each value as a static property or as a get/set method pair
 * keyed by an id. Per-item values sit under a prefix constant joined to an int or string id, so
 * one method pair covers a whole family of keys that the type-grouped key arrays spell out. Each
 * getter passes a default, and that default is returned while the key is absent, as on a first
 * launch or after DeleteAll. Prestige writes a chosen subset of keys back to starting values and
 * then calls Save. Save lets every object in SaveObjectList write its own state before
 * ObscuredPrefs is flushed.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CalviNor;
using Random = UnityEngine.Random;

/// <summary>
/// Has no instance state: every member is static, so the class works as a global accessor over the
/// prefs store, and values are read and written at the moment each member is used.
/// </summary>
public class GameSave
{
    /// <summary>
    /// Holds the objects whose Save is called by Save before the prefs flush. This class never adds
    /// entries itself, so registration happens elsewhere. The reference is readonly but its
    /// contents are not. Adding or removing entries from inside one of those Save calls would make
    /// the List enumeration in Save throw.
    /// </summary>
    public static readonly List<GameSaveInterface> SaveObjectList = new List<GameSaveInterface>();

    /// <summary>
    /// The prefixes below are joined to an int id with plain string concatenation, which writes the
    /// id without padding, so TournamentActiveSkillKey + 4 gives the
    /// TOURNAMENT_TRIGGER_ACTIVE_SKILL_4 entry listed in IntKey.
    /// </summary>
    public const string TournamentActiveSkillKey = "TOURNAMENT_TRIGGER_ACTIVE_SKILL_";
    /// <summary>
    /// Joined to a string id instead of an int, so the keys it produces form an open set. None of
    /// them appear in the key arrays, and a null id concatenates as an empty string.
    /// </summary>
    public const string CascadeIDOptOut = "CASCADE_ID_OPTOUT_";
    /// <summary>
    /// Uses the same string-id pattern but stores a string per id. GetJoinedLeaderboard returns
    /// string.Empty for an id that was never written.
    /// </summary>
    public const string JoinedLB = "JOINED_LB_";
    public const string CascadeIDRewarded = "CASCADE_ID_REWARDED_";
    /// <summary>
    /// Unlike the other prefixes it has no trailing underscore, so id 3 yields
    /// ACTIVE_SKILL_COOL_DOWN3, the spelling used in IntKey. Changing this constant would leave
    /// every stored cooldown under keys that no getter reads.
    /// </summary>
    public const string ActiveSkillCoolDownKey = "ACTIVE_SKILL_COOL_DOWN";
    /// <summary>
    /// HeroKey + 5 gives HERO_5. An int id can never turn HERO_ into HERO_DEAD_ or HERO_EVOLVE_
    /// keys, so these prefixes share a start without colliding, and the same holds for ARTIFACT_
    /// and ACHIEVEMENT_.
    /// </summary>
    public const string HeroKey = "HERO_";
    public const string HeroDeadKey = "HERO_DEAD_";
    public const string HeroEvolveKey = "HERO_EVOLVE_";
    public const string ArtifactKey = "ARTIFACT_";
    public const string ArtifactOrderKey = "ARTIFACT_ORDER_";
    public const string ActiveSkillKey = "ACTIVE_SKILL_";
    /// <summary>
    /// This is a format string, not a prefix, so it must go through string.Format. Hero 3 with
    /// index 7 becomes PASSIVE_SKILL_3-7, which is how the BoolKey entries are spelled.
    /// </summary>
    public const string PassiveSkillKey = "PASSIVE_SKILL_{0}-{1}";
    public const string AchievementKey = "ACHIEVEMENT_";
    public const string AchievementRewardKey = "ACHIEVEMENT_REWARD_";
    public const string AchievementProgressKey = "ACHIEVEMENT_PROGRESS_";
    /// <summary>
    /// IntKey lists this prefix with ids 0 to 16, the same range as the achievement families.
    /// </summary>
    public const string PurchaseRecordKey = "PURCHASE_RECORD_";
    /// <summary>
    /// The id goes between this prefix and a _PURCHASED suffix, so id 20 produces the bundle key
    /// listed in BoolKey.
    /// </summary>
    public const string Easter2017BundleKey = "EASTER_2017_BUNDLE_";
    /// <summary>
    /// FloatKey lists this prefix for hero ids 0 to 20. Its getter defaults to 0, not 1.
    /// </summary>
    public const string PowerCoreDamageModifierKey = "POWER_CORE_DAMAGE_MODIFIER_";
    /// <summary>
    /// Joined to a category string such as headpiece or outfit. The six category keys appear in
    /// StringKey.
    /// </summary>
    public const string SelectedCustomizationKey = "SELECTED_CUSTOMIZATION_";
    /// <summary>
    /// The posted and try-post flags are stored as ints 1 or 0, not bools, which is why their
    /// expanded names sit in IntKey.
    /// </summary>
    public const string PostedAchievementKey = "POSTED_ACHIEVEMENT_";
    public const string TryPostAchievementKey = "TRY_POST_ACHIEVEMENT_";
    /// <summary>
    /// These two per-id counters, in normal and tournament play, are not listed in any of the key
    /// arrays.
    /// </summary>
    public const string DefeatedMonsterCountId = "DEFEATED_MONSTER_COUNT_ID_";
    public const string DefeatedMonsterTournamentCountId = "DEFEATED_MONSTER_TOURNAMENT_COUNT_ID_";
    /// <summary>
    /// IntKey lists WEAPON_1 to WEAPON_20, starting at 1, beside WEAPON_COLLECTION_LEVEL,
    /// WEAPON_POINTS and WEAPON_RANDOM_SEED. Those three share this prefix but no int id can
    /// produce them.
    /// </summary>
    public const string WeaponKey = "WEAPON_";
    public const string WeaponModifierKey = "WEAPON_MODIFIER_";

    /// <summary>
    /// These are key names whose accessors here store strings, such as PLAYER_BIRTHDAY,
    /// GAME_LANGUAGE and the six selected-customization keys built by SetSelectedCustomization.
    /// </summary>
    public static string[] StringKey =
    {
        "PLAYER_BIRTHDAY",
        "GAME_LANGUAGE",
        "SAVE_TIME",
        "SELECTED_CUSTOMIZATION_headpiece",
        "SELECTED_CUSTOMIZATION_hairstyle",
        "SELECTED_CUSTOMIZATION_shield",
        "SELECTED_CUSTOMIZATION_weapon",
        "SELECTED_CUSTOMIZATION_outfit",
        "SELECTED_CUSTOMIZATION_effect",
        "BINGO_CACHED_PRIZES",
        "BINGO_EASTER_2017",
        "EASTER_EGG_COLLECTED",
        "LAST_EASTER_BINGO_DATE_2017",
        "BINGO_EASTER_PRIZE_RECORD_2017",
    };

    /// <summary>
    /// These are key names whose accessors use GetLong and SetLong: premium currency, relics,
    /// tournament points and the two main-hero customization values, among others.
    /// </summary>
    public static string[] LongKey =
    {
        "PREMIUM_CURRENCY",
        "RELICS_CURRENCY",
        "TOURNAMENT_POINT",
        "TOURNAMENT_MAX_STAGE_REACHED",
        "COLLECTED_RELICS",
        "COLLECTED_TOURNAMENT_POINTS",
        "TAP_ALL_TIMES",
        "HERO_CUSTOMIZATION_0",
        "HERO_CUSTOMIZATION_EXTEND_0",
        "RAIN_PREMIUM_CURRENCY",
        "RAIN_RELICS_CURRENCY",
    };

    /// <summary>
    /// These are int-valued keys, including the expanded per-id forms of the prefixes: ids 0 to 10
    /// for active skills, their cooldowns and tournament triggers, 0 to 20 for heroes and evolves,
    /// 0 to 36 for artifacts and orders, 0 to 16 for achievement, reward, purchase, posted and
    /// try-post keys, and 1 to 20 for weapons.
    /// </summary>
    public static string[] IntKey =
    {
        "RAINBOW_ARTIFACT_PURCHASED_COUNT",
        "SKELETOR_APPEAR_COUNT",
        "SKELETOR_DEFEAT_COUNT",
        "LAST_DAILY_REWARD_COLLECT_TIME",
        "DAILY_REWARD_INDEX",
        "CHEATER",
        "GENERAL_TUTORIAL",
        "LAST_GAME_TIME",
        "LAST_SYSTEM_GAME_TIME",
        "OFFLINE_TIME",
        "ENEMY_INDEX",
        "TOTAL_ROUND",
        "ACTIVE_SKILL_COOL_DOWN0",
        "ACTIVE_SKILL_COOL_DOWN1",
        "ACTIVE_SKILL_COOL_DOWN2",
        "ACTIVE_SKILL_COOL_DOWN3",
        "ACTIVE_SKILL_COOL_DOWN4",
        "ACTIVE_SKILL_COOL_DOWN5",
        "ACTIVE_SKILL_COOL_DOWN6",
        "ACTIVE_SKILL_COOL_DOWN7",
        "ACTIVE_SKILL_COOL_DOWN8",
        "ACTIVE_SKILL_COOL_DOWN9",
        "ACTIVE_SKILL_COOL_DOWN10",
        "HIGHEST_HERO",
        "LAST_ACTIVE_EFFECT",
        "HERO_0",
        "HERO_1",
        "HERO_2",
        "HERO_3",
        "HERO_4",
        "HERO_5",
        "HERO_6",
        "HERO_7",
        "HERO_8",
        "HERO_9",
        "HERO_10",
        "HERO_11",
        "HERO_12",
        "HERO_13",
        "HERO_14",
        "HERO_15",
        "HERO_16",
        "HERO_17",
        "HERO_18",
        "HERO_19",
        "HERO_20",
        "HERO_EVOLVE_0",
        "HERO_EVOLVE_1",
        "HERO_EVOLVE_2",
        "HERO_EVOLVE_3",
        "HERO_EVOLVE_4",
        "HERO_EVOLVE_5",
        "HERO_EVOLVE_6",
        "HERO_EVOLVE_7",
        "HERO_EVOLVE_8",
        "HERO_EVOLVE_9",
        "HERO_EVOLVE_10",
        "HERO_EVOLVE_11",
        "HERO_EVOLVE_12",
        "HERO_EVOLVE_13",
        "HERO_EVOLVE_14",
        "HERO_EVOLVE_15",
        "HERO_EVOLVE_16",
        "HERO_EVOLVE_17",
        "HERO_EVOLVE_18",
        "HERO_EVOLVE_19",
        "HERO_EVOLVE_20",
        "ARTIFACT_0",
        "ARTIFACT_1",
        "ARTIFACT_2",
        "ARTIFACT_3",
        "ARTIFACT_4",
        "ARTIFACT_5",
        "ARTIFACT_6",
        "ARTIFACT_7",
        "ARTIFACT_8",
        "ARTIFACT_9",
        "ARTIFACT_10",
        "ARTIFACT_11",
        "ARTIFACT_12",
        "ARTIFACT_13",
        "ARTIFACT_14",
        "ARTIFACT_15",
        "ARTIFACT_16",
        "ARTIFACT_17",
        "ARTIFACT_18",
        "ARTIFACT_19",
        "ARTIFACT_20",
        "ARTIFACT_21",
        "ARTIFACT_22",
        "ARTIFACT_23",
        "ARTIFACT_24",
        "ARTIFACT_25",
        "ARTIFACT_26",
        "ARTIFACT_27",
        "ARTIFACT_28",
        "ARTIFACT_29",
        "ARTIFACT_30",
        "ARTIFACT_31",
        "ARTIFACT_32",
        "ARTIFACT_33",
        "ARTIFACT_34",
        "ARTIFACT_35",
        "ARTIFACT_36",
        "ARTIFACT_ORDER_0",
        "ARTIFACT_ORDER_1",
        "ARTIFACT_ORDER_2",
        "ARTIFACT_ORDER_3",
        "ARTIFACT_ORDER_4",
        "ARTIFACT_ORDER_5",
        "ARTIFACT_ORDER_6",
        "ARTIFACT_ORDER_7",
        "ARTIFACT_ORDER_8",
        "ARTIFACT_ORDER_9",
        "ARTIFACT_ORDER_10",
        "ARTIFACT_ORDER_11",
        "ARTIFACT_ORDER_12",
        "ARTIFACT_ORDER_13",
        "ARTIFACT_ORDER_14",
        "ARTIFACT_ORDER_15",
        "ARTIFACT_ORDER_16",
        "ARTIFACT_ORDER_17",
        "ARTIFACT_ORDER_18",
        "ARTIFACT_ORDER_19",
        "ARTIFACT_ORDER_20",
        "ARTIFACT_ORDER_21",
        "ARTIFACT_ORDER_22",
        "ARTIFACT_ORDER_23",
        "ARTIFACT_ORDER_24",
        "ARTIFACT_ORDER_25",
        "ARTIFACT_ORDER_26",
        "ARTIFACT_ORDER_27",
        "ARTIFACT_ORDER_28",
        "ARTIFACT_ORDER_29",
        "ARTIFACT_ORDER_30",
        "ARTIFACT_ORDER_31",
        "ARTIFACT_ORDER_32",
        "ARTIFACT_ORDER_33",
        "ARTIFACT_ORDER_34",
        "ARTIFACT_ORDER_35",
        "ARTIFACT_ORDER_36",
        "ACTIVE_SKILL_0",
        "ACTIVE_SKILL_1",
        "ACTIVE_SKILL_2",
        "ACTIVE_SKILL_3",
        "ACTIVE_SKILL_4",
        "ACTIVE_SKILL_5",
        "ACTIVE_SKILL_6",
        "ACTIVE_SKILL_7",
        "ACTIVE_SKILL_8",
        "ACTIVE_SKILL_9",
        "ACTIVE_SKILL_10",
        "ACHIEVEMENT_0",
        "ACHIEVEMENT_1",
        "ACHIEVEMENT_2",
        "ACHIEVEMENT_3",
        "ACHIEVEMENT_4",
        "ACHIEVEMENT_5",
        "ACHIEVEMENT_6",
        "ACHIEVEMENT_7",
        "ACHIEVEMENT_8",
        "ACHIEVEMENT_9",
        "ACHIEVEMENT_10",
        "ACHIEVEMENT_11",
        "ACHIEVEMENT_12",
        "ACHIEVEMENT_13",
        "ACHIEVEMENT_14",
        "ACHIEVEMENT_15",
        "ACHIEVEMENT_16",
        "ACHIEVEMENT_REWARD_0",
        "ACHIEVEMENT_REWARD_1",
        "ACHIEVEMENT_REWARD_2",
        "ACHIEVEMENT_REWARD_3",
        "ACHIEVEMENT_REWARD_4",
        "ACHIEVEMENT_REWARD_5",
        "ACHIEVEMENT_REWARD_6",
        "ACHIEVEMENT_REWARD_7",
        "ACHIEVEMENT_REWARD_8",
        "ACHIEVEMENT_REWARD_9",
        "ACHIEVEMENT_REWARD_10",
        "ACHIEVEMENT_REWARD_11",
        "ACHIEVEMENT_REWARD_12",
        "ACHIEVEMENT_REWARD_13",
        "ACHIEVEMENT_REWARD_14",
        "ACHIEVEMENT_REWARD_15",
        "ACHIEVEMENT_REWARD_16",
        "KILLED_MONSTER",
        "KILLED_BOSS",
        "KILLED_CHEST_MONSTER",
        "GET_FAIRY",
        "CRITICAL_HIT",
        "WEAK_POINT_HIT",
        "CAST_SKILLS",
        "REVIVED_HEROES",
        "SALVAGED_ARTIFACTS",
        "PRESTIGE_TIMES",
        "HERO_LEVEL_UP_TIMES",
        "PURCHASE_RECORD_0",
        "PURCHASE_RECORD_1",
        "PURCHASE_RECORD_2",
        "PURCHASE_RECORD_3",
        "PURCHASE_RECORD_4",
        "PURCHASE_RECORD_5",
        "PURCHASE_RECORD_6",
        "PURCHASE_RECORD_7",
        "PURCHASE_RECORD_8",
        "PURCHASE_RECORD_9",
        "PURCHASE_RECORD_10",
        "PURCHASE_RECORD_11",
        "PURCHASE_RECORD_12",
        "PURCHASE_RECORD_13",
        "PURCHASE_RECORD_14",
        "PURCHASE_RECORD_15",
        "PURCHASE_RECORD_16",
        "STORE_MONSTER_COUNT_MODIFIER",
        "GUARDIAN_SHIELD_TIME", // guardian shield duration in second
        
        "RATING_STATUS", // rating as fan status

        "POSTED_ACHIEVEMENT_0",
        "POSTED_ACHIEVEMENT_1",
        "POSTED_ACHIEVEMENT_2",
        "POSTED_ACHIEVEMENT_3",
        "POSTED_ACHIEVEMENT_4",
        "POSTED_ACHIEVEMENT_5",
        "POSTED_ACHIEVEMENT_6",
        "POSTED_ACHIEVEMENT_7",
        "POSTED_ACHIEVEMENT_8",
        "POSTED_ACHIEVEMENT_9",
        "POSTED_ACHIEVEMENT_10",
        "POSTED_ACHIEVEMENT_11",
        "POSTED_ACHIEVEMENT_12",
        "POSTED_ACHIEVEMENT_13",
        "POSTED_ACHIEVEMENT_14",
        "POSTED_ACHIEVEMENT_15",
        "POSTED_ACHIEVEMENT_16",

        "TRY_POST_ACHIEVEMENT_0",
        "TRY_POST_ACHIEVEMENT_1",
        "TRY_POST_ACHIEVEMENT_2",
        "TRY_POST_ACHIEVEMENT_3",
        "TRY_POST_ACHIEVEMENT_4",
        "TRY_POST_ACHIEVEMENT_5",
        "TRY_POST_ACHIEVEMENT_6",
        "TRY_POST_ACHIEVEMENT_7",
        "TRY_POST_ACHIEVEMENT_8",
        "TRY_POST_ACHIEVEMENT_9",
        "TRY_POST_ACHIEVEMENT_10",
        "TRY_POST_ACHIEVEMENT_11",
        "TRY_POST_ACHIEVEMENT_12",
        "TRY_POST_ACHIEVEMENT_13",
        "TRY_POST_ACHIEVEMENT_14",
        "TRY_POST_ACHIEVEMENT_15",
        "TRY_POST_ACHIEVEMENT_16",

        "ARTIFACT_RANDOM_SEED",
        
        // Tournament
        "TOURNAMENT_MONSTER_DEFEATED",
        "TOURNAMENT_BOSS_DEFEATED",
        "TOURNAMENT_CRITICAL_HIT_TRIGGERED",
        "TOURNAMENT_WEAK_POINT_HIT",

        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_0",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_1",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_2",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_3",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_4",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_5",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_6",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_7",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_8",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_9",
        "TOURNAMENT_TRIGGER_ACTIVE_SKILL_10",

        "POWER_CORE_REWARD_AVAILABILIES",
        "POWER_CORE_TOYS_COUNT",
        
        "WEAPON_1",
        "WEAPON_2",
        "WEAPON_3",
        "WEAPON_4",
        "WEAPON_5",
        "WEAPON_6",
        "WEAPON_7",
        "WEAPON_8",
        "WEAPON_9",
        "WEAPON_10",
        "WEAPON_11",
        "WEAPON_12",
        "WEAPON_13",
        "WEAPON_14",
        "WEAPON_15",
        "WEAPON_16",
        "WEAPON_17",
        "WEAPON_18",
        "WEAPON_19",
        "WEAPON_20",
        "WEAPON_COLLECTION_LEVEL",
        "WEAPON_POINTS",
        "WEAPON_RANDOM_SEED",

        "TIME_TRAVEL_POTION",

        "BINGO_POINT_2017",

        // Easter 2017 
        "CONTINUOUS_EASTER_BINGO_DAY_2017",
        "TODAY_BINGO_HIT_2017",
    };

    /// <summary>
    /// These are double-valued keys. ACHIEVEMENT_PROGRESS_0 to 16 are the keys
    /// SetAchievementProgress writes for those ids.
    /// </summary>
    public static string[] DoubleKey =
    {
        "MAIN_CURRENCY",
        "OFFLINE_BONUS",
        "TOTAL_HERO_LEVELS",
        "PRESTIGE_TIME",
        "TIME_PLAYED",
        "FIRST_PLAY_TIME",
        "COLLECTED_GOLD",
        // Achievements
        "ACHIEVEMENT_PROGRESS_0",
        "ACHIEVEMENT_PROGRESS_1",
        "ACHIEVEMENT_PROGRESS_2",
        "ACHIEVEMENT_PROGRESS_3",
        "ACHIEVEMENT_PROGRESS_4",
        "ACHIEVEMENT_PROGRESS_5",
        "ACHIEVEMENT_PROGRESS_6",
        "ACHIEVEMENT_PROGRESS_7",
        "ACHIEVEMENT_PROGRESS_8",
        "ACHIEVEMENT_PROGRESS_9",
        "ACHIEVEMENT_PROGRESS_10",
        "ACHIEVEMENT_PROGRESS_11",
        "ACHIEVEMENT_PROGRESS_12",
        "ACHIEVEMENT_PROGRESS_13",
        "ACHIEVEMENT_PROGRESS_14",
        "ACHIEVEMENT_PROGRESS_15",
        "ACHIEVEMENT_PROGRESS_16",
    };

    /// <summary>
    /// These are bool-valued keys. The PASSIVE_SKILL entries cover hero ids 0 to 20, each with
    /// indexes 0 to 9, spelled exactly as PassiveSkillKey formats them.
    /// </summary>
    public static string[] BoolKey =
    {
        "IS_NEW_GAME",
        "IS_VALID_BIRTHDAY",
        "IS_SHOWN_HINTS_OFFLINE",
        "IS_SHOWN_HINTS_FAIL",
        "IS_TUTORIAL",
        "IS_ON_PROGRESS",
        "RESET_POWER_CORE_REWARD",

        "PASSIVE_SKILL_0-0",
        "PASSIVE_SKILL_0-1",
        "PASSIVE_SKILL_0-2",
        "PASSIVE_SKILL_0-3",
        "PASSIVE_SKILL_0-4",
        "PASSIVE_SKILL_0-5",
        "PASSIVE_SKILL_0-6",
        "PASSIVE_SKILL_0-7",
        "PASSIVE_SKILL_0-8",
        "PASSIVE_SKILL_0-9",

        "PASSIVE_SKILL_1-0",
        "PASSIVE_SKILL_1-1",
        "PASSIVE_SKILL_1-2",
        "PASSIVE_SKILL_1-3",
        "PASSIVE_SKILL_1-4",
        "PASSIVE_SKILL_1-5",
        "PASSIVE_SKILL_1-6",
        "PASSIVE_SKILL_1-7",
        "PASSIVE_SKILL_1-8",
        "PASSIVE_SKILL_1-9",

        "PASSIVE_SKILL_2-0",
        "PASSIVE_SKILL_2-1",
        "PASSIVE_SKILL_2-2",
        "PASSIVE_SKILL_2-3",
        "PASSIVE_SKILL_2-4",
        "PASSIVE_SKILL_2-5",
        "PASSIVE_SKILL_2-6",
        "PASSIVE_SKILL_2-7",
        "PASSIVE_SKILL_2-8",
        "PASSIVE_SKILL_2-9",

        "PASSIVE_SKILL_3-0",
        "PASSIVE_SKILL_3-1",
        "PASSIVE_SKILL_3-2",
        "PASSIVE_SKILL_3-3",
        "PASSIVE_SKILL_3-4",
        "PASSIVE_SKILL_3-5",
        "PASSIVE_SKILL_3-6",
        "PASSIVE_SKILL_3-7",
        "PASSIVE_SKILL_3-8",
        "PASSIVE_SKILL_3-9",

        "PASSIVE_SKILL_4-0",
        "PASSIVE_SKILL_4-1",
        "PASSIVE_SKILL_4-2",
        "PASSIVE_SKILL_4-3",
        "PASSIVE_SKILL_4-4",
        "PASSIVE_SKILL_4-5",
        "PASSIVE_SKILL_4-6",
        "PASSIVE_SKILL_4-7",
        "PASSIVE_SKILL_4-8",
        "PASSIVE_SKILL_4-9",

        "PASSIVE_SKILL_5-0",
        "PASSIVE_SKILL_5-1",
        "PASSIVE_SKILL_5-2",
        "PASSIVE_SKILL_5-3",
        "PASSIVE_SKILL_5-4",
        "PASSIVE_SKILL_5-5",
        "PASSIVE_SKILL_5-6",
        "PASSIVE_SKILL_5-7",
        "PASSIVE_SKILL_5-8",
        "PASSIVE_SKILL_5-9",

        "PASSIVE_SKILL_6-0",
        "PASSIVE_SKILL_6-1",
        "PASSIVE_SKILL_6-2",
        "PASSIVE_SKILL_6-3",
        "PASSIVE_SKILL_6-4",
        "PASSIVE_SKILL_6-5",
        "PASSIVE_SKILL_6-6",
        "PASSIVE_SKILL_6-7",
        "PASSIVE_SKILL_6-8",
        "PASSIVE_SKILL_6-9",

        "PASSIVE_SKILL_7-0",
        "PASSIVE_SKILL_7-1",
        "PASSIVE_SKILL_7-2",
        "PASSIVE_SKILL_7-3",
        "PASSIVE_SKILL_7-4",
        "PASSIVE_SKILL_7-5",
        "PASSIVE_SKILL_7-6",
        "PASSIVE_SKILL_7-7",
        "PASSIVE_SKILL_7-8",
        "PASSIVE_SKILL_7-9",

        "PASSIVE_SKILL_8-0",
        "PASSIVE_SKILL_8-1",
        "PASSIVE_SKILL_8-2",
        "PASSIVE_SKILL_8-3",
        "PASSIVE_SKILL_8-4",
        "PASSIVE_SKILL_8-5",
        "PASSIVE_SKILL_8-6",
        "PASSIVE_SKILL_8-7",
        "PASSIVE_SKILL_8-8",
        "PASSIVE_SKILL_8-9",

        "PASSIVE_SKILL_9-0",
        "PASSIVE_SKILL_9-1",
        "PASSIVE_SKILL_9-2",
        "PASSIVE_SKILL_9-3",
        "PASSIVE_SKILL_9-4",
        "PASSIVE_SKILL_9-5",
        "PASSIVE_SKILL_9-6",
        "PASSIVE_SKILL_9-7",
        "PASSIVE_SKILL_9-8",
        "PASSIVE_SKILL_9-9",

        "PASSIVE_SKILL_10-0",
        "PASSIVE_SKILL_10-1",
        "PASSIVE_SKILL_10-2",
        "PASSIVE_SKILL_10-3",
        "PASSIVE_SKILL_10-4",
        "PASSIVE_SKILL_10-5",
        "PASSIVE_SKILL_10-6",
        "PASSIVE_SKILL_10-7",
        "PASSIVE_SKILL_10-8",
        "PASSIVE_SKILL_10-9",

        "PASSIVE_SKILL_11-0",
        "PASSIVE_SKILL_11-1",
        "PASSIVE_SKILL_11-2",
        "PASSIVE_SKILL_11-3",
        "PASSIVE_SKILL_11-4",
        "PASSIVE_SKILL_11-5",
        "PASSIVE_SKILL_11-6",
        "PASSIVE_SKILL_11-7",
        "PASSIVE_SKILL_11-8",
        "PASSIVE_SKILL_11-9",

        "PASSIVE_SKILL_12-0",
        "PASSIVE_SKILL_12-1",
        "PASSIVE_SKILL_12-2",
        "PASSIVE_SKILL_12-3",
        "PASSIVE_SKILL_12-4",
        "PASSIVE_SKILL_12-5",
        "PASSIVE_SKILL_12-6",
        "PASSIVE_SKILL_12-7",
        "PASSIVE_SKILL_12-8",
        "PASSIVE_SKILL_12-9",

        "PASSIVE_SKILL_13-0",
        "PASSIVE_SKILL_13-1",
        "PASSIVE_SKILL_13-2",
        "PASSIVE_SKILL_13-3",
        "PASSIVE_SKILL_13-4",
        "PASSIVE_SKILL_13-5",
        "PASSIVE_SKILL_13-6",
        "PASSIVE_SKILL_13-7",
        "PASSIVE_SKILL_13-8",
        "PASSIVE_SKILL_13-9",

        "PASSIVE_SKILL_14-0",
        "PASSIVE_SKILL_14-1",
        "PASSIVE_SKILL_14-2",
        "PASSIVE_SKILL_14-3",
        "PASSIVE_SKILL_14-4",
        "PASSIVE_SKILL_14-5",
        "PASSIVE_SKILL_14-6",
        "PASSIVE_SKILL_14-7",
        "PASSIVE_SKILL_14-8",
        "PASSIVE_SKILL_14-9",

        "PASSIVE_SKILL_15-0",
        "PASSIVE_SKILL_15-1",
        "PASSIVE_SKILL_15-2",
        "PASSIVE_SKILL_15-3",
        "PASSIVE_SKILL_15-4",
        "PASSIVE_SKILL_15-5",
        "PASSIVE_SKILL_15-6",
        "PASSIVE_SKILL_15-7",
        "PASSIVE_SKILL_15-8",
        "PASSIVE_SKILL_15-9",

        "PASSIVE_SKILL_16-0",
        "PASSIVE_SKILL_16-1",
        "PASSIVE_SKILL_16-2",
        "PASSIVE_SKILL_16-3",
        "PASSIVE_SKILL_16-4",
        "PASSIVE_SKILL_16-5",
        "PASSIVE_SKILL_16-6",
        "PASSIVE_SKILL_16-7",
        "PASSIVE_SKILL_16-8",
        "PASSIVE_SKILL_16-9",

        "PASSIVE_SKILL_17-0",
        "PASSIVE_SKILL_17-1",
        "PASSIVE_SKILL_17-2",
        "PASSIVE_SKILL_17-3",
        "PASSIVE_SKILL_17-4",
        "PASSIVE_SKILL_17-5",
        "PASSIVE_SKILL_17-6",
        "PASSIVE_SKILL_17-7",
        "PASSIVE_SKILL_17-8",
        "PASSIVE_SKILL_17-9",

        "PASSIVE_SKILL_18-0",
        "PASSIVE_SKILL_18-1",
        "PASSIVE_SKILL_18-2",
        "PASSIVE_SKILL_18-3",
        "PASSIVE_SKILL_18-4",
        "PASSIVE_SKILL_18-5",
        "PASSIVE_SKILL_18-6",
        "PASSIVE_SKILL_18-7",
        "PASSIVE_SKILL_18-8",
        "PASSIVE_SKILL_18-9",

        "PASSIVE_SKILL_19-0",
        "PASSIVE_SKILL_19-1",
        "PASSIVE_SKILL_19-2",
        "PASSIVE_SKILL_19-3",
        "PASSIVE_SKILL_19-4",
        "PASSIVE_SKILL_19-5",
        "PASSIVE_SKILL_19-6",
        "PASSIVE_SKILL_19-7",
        "PASSIVE_SKILL_19-8",
        "PASSIVE_SKILL_19-9",
        
        "PASSIVE_SKILL_20-0",
        "PASSIVE_SKILL_20-1",
        "PASSIVE_SKILL_20-2",
        "PASSIVE_SKILL_20-3",
        "PASSIVE_SKILL_20-4",
        "PASSIVE_SKILL_20-5",
        "PASSIVE_SKILL_20-6",
        "PASSIVE_SKILL_20-7",
        "PASSIVE_SKILL_20-8",
        "PASSIVE_SKILL_20-9",
        "IS_GUARDIAN_SHIELD",
        "SFX_ON",
        "MUSIC_ON",
        "NOTIFICATION_ON",
        "VOICEOVER_ON",

        "WELCOME_CNY_2017",

        "WELCOME_EASTER_2017",
        "EASTER_2017_BUNDLE_20_PURCHASED",
        "EASTER_2017_BUNDLE_21_PURCHASED",

        "FIRST_TIME_PURCHASE_ARTIFACT"
    };

    /// <summary>
    /// These are float-valued keys: HERO_DEAD_ and POWER_CORE_DAMAGE_MODIFIER_ for hero ids 0 to
    /// 20, and WEAPON_MODIFIER_ for ids 1 to 20.
    /// </summary>
    public static string[] FloatKey =
    {

        "FAIRY_DPS_MODIFIER",
        "HERO_DEAD_0",
        "HERO_DEAD_1",
        "HERO_DEAD_2",
        "HERO_DEAD_3",
        "HERO_DEAD_4",
        "HERO_DEAD_5",
        "HERO_DEAD_6",
        "HERO_DEAD_7",
        "HERO_DEAD_8",
        "HERO_DEAD_9",
        "HERO_DEAD_10",
        "HERO_DEAD_11",
        "HERO_DEAD_12",
        "HERO_DEAD_13",
        "HERO_DEAD_14",
        "HERO_DEAD_15",
        "HERO_DEAD_16",
        "HERO_DEAD_17",
        "HERO_DEAD_18",
        "HERO_DEAD_19",
        "HERO_DEAD_20",
        "STORE_DPS_MODIFIER",
        "STORE_DPS_PERMANENT_MODIFIER",
        "STORE_GOLD_PERMANENT_MODIFIER",
        "STORE_RELICS_PERMANENT_MODIFIER",
        "TOTAL_ARTIFACT_DAMAGE_MODIFIER",

        "POWER_CORE_DAMAGE_MODIFIER_0",
        "POWER_CORE_DAMAGE_MODIFIER_1",
        "POWER_CORE_DAMAGE_MODIFIER_2",
        "POWER_CORE_DAMAGE_MODIFIER_3",
        "POWER_CORE_DAMAGE_MODIFIER_4",
        "POWER_CORE_DAMAGE_MODIFIER_5",
        "POWER_CORE_DAMAGE_MODIFIER_6",
        "POWER_CORE_DAMAGE_MODIFIER_7",
        "POWER_CORE_DAMAGE_MODIFIER_8",
        "POWER_CORE_DAMAGE_MODIFIER_9",
        "POWER_CORE_DAMAGE_MODIFIER_10",
        "POWER_CORE_DAMAGE_MODIFIER_11",
        "POWER_CORE_DAMAGE_MODIFIER_12",
        "POWER_CORE_DAMAGE_MODIFIER_13",
        "POWER_CORE_DAMAGE_MODIFIER_14",
        "POWER_CORE_DAMAGE_MODIFIER_15",
        "POWER_CORE_DAMAGE_MODIFIER_16",
        "POWER_CORE_DAMAGE_MODIFIER_17",
        "POWER_CORE_DAMAGE_MODIFIER_18",
        "POWER_CORE_DAMAGE_MODIFIER_19",
        "POWER_CORE_DAMAGE_MODIFIER_20",

        "WEAPON_MODIFIER_1",
        "WEAPON_MODIFIER_2",
        "WEAPON_MODIFIER_3",
        "WEAPON_MODIFIER_4",
        "WEAPON_MODIFIER_5",
        "WEAPON_MODIFIER_6",
        "WEAPON_MODIFIER_7",
        "WEAPON_MODIFIER_8",
        "WEAPON_MODIFIER_9",
        "WEAPON_MODIFIER_10",
        "WEAPON_MODIFIER_11",
        "WEAPON_MODIFIER_12",
        "WEAPON_MODIFIER_13",
        "WEAPON_MODIFIER_14",
        "WEAPON_MODIFIER_15",
        "WEAPON_MODIFIER_16",
        "WEAPON_MODIFIER_17",
        "WEAPON_MODIFIER_18",
        "WEAPON_MODIFIER_19",
        "WEAPON_MODIFIER_20",

        "FAIRY_COUNT_DOWN"
    };

    /// <summary>
    /// Properties like this one cache nothing. Each get and each set goes straight to
    /// ObscuredPrefs, which encodes values when storing and decodes them when reading, so repeated
    /// reads in a loop each pay that cost.
    /// </summary>
    public static string GeoIpLocationCountryCode
    {
        get { return ObscuredPrefs.GetString("GEO_IP_LOCATION_COUNTRY_CODE"); }
        set { ObscuredPrefs.SetString("GEO_IP_LOCATION_COUNTRY_CODE", value); }
    }

    public static int RainbowArtifactPurchasedCount
    {
        // Returns 0 until the first write, and the setter replaces rather than adds, so callers
        // increment by reading, adding and writing back.
        get { return ObscuredPrefs.GetInt("RAINBOW_ARTIFACT_PURCHASED_COUNT", 0); }
        set { ObscuredPrefs.SetInt("RAINBOW_ARTIFACT_PURCHASED_COUNT", value); }
    }

    public static int SkeletorAppearCount
    {
        get { return ObscuredPrefs.GetInt("SKELETOR_APPEAR_COUNT", 0); }
        set { ObscuredPrefs.SetInt("SKELETOR_APPEAR_COUNT", value); }
    }

    public static int SkeletorDefeatCount
    {
        get { return ObscuredPrefs.GetInt("SKELETOR_DEFEAT_COUNT", 0); }
        set { ObscuredPrefs.SetInt("SKELETOR_DEFEAT_COUNT", value); }
    }

    public static int LastDailyRewardCollectTime
    {
        get { return ObscuredPrefs.GetInt("LAST_DAILY_REWARD_COLLECT_TIME", 0); }
        set { ObscuredPrefs.SetInt("LAST_DAILY_REWARD_COLLECT_TIME", value); }
    }

    public static int DailyRewardIndex
    {
        get { return ObscuredPrefs.GetInt("DAILY_REWARD_INDEX", 0); }
        set { ObscuredPrefs.SetInt("DAILY_REWARD_INDEX", value); }
    }

    /// <summary>
    /// Game new game that player never play before, also use as a flag on loading date
    /// </summary>
    public static bool IsNewGame
    {
        // Defaults to true, so a store with no such key, on first launch or after DeleteAll, reads
        // as a new game until something writes false.
        get { return ObscuredPrefs.GetBool("IS_NEW_GAME", true); }
        set { ObscuredPrefs.SetBool("IS_NEW_GAME", value); }
    }

    public static bool IsValidBirthday
    {
        // Reads false until written, so PlayerBirthday's value is only vouched for once this flag
        // has been set true.
        get { return ObscuredPrefs.GetBool("IS_VALID_BIRTHDAY", false); }
        set { ObscuredPrefs.SetBool("IS_VALID_BIRTHDAY", value); }
    }

    public static string PlayerBirthday
    {
        // No default is passed, so an absent key returns whatever ObscuredPrefs.GetString gives by
        // itself.
        get { return ObscuredPrefs.GetString("PLAYER_BIRTHDAY"); }
        set { ObscuredPrefs.SetString("PLAYER_BIRTHDAY", value); }
    }

    public static int GeneralTutorial
    {
        get { return ObscuredPrefs.GetInt("GENERAL_TUTORIAL", 0); }
        set { ObscuredPrefs.SetInt("GENERAL_TUTORIAL", value); }
    }

    public static int TaskTutorial
    {
        // Kept as a separate counter from GeneralTutorial, under its own key.
        get { return ObscuredPrefs.GetInt("TASK_TUTORIAL", 0); }
        set { ObscuredPrefs.SetInt("TASK_TUTORIAL", value); }
    }


    public static bool IsShownHintsOffline
    {
        get { return ObscuredPrefs.GetBool("IS_SHOWN_HINTS_OFFLINE", false); }
        set { ObscuredPrefs.SetBool("IS_SHOWN_HINTS_OFFLINE", value); }
    }

    public static bool IsShownHintsFail
    {
        get { return ObscuredPrefs.GetBool("IS_SHOWN_HINTS_FAIL", false); }
        set { ObscuredPrefs.SetBool("IS_SHOWN_HINTS_FAIL", value); }
    }

    public static int CheatCount
    {
        // The stored key is CHEATER, not a form of the property name. Renaming the string would
        // leave existing saves under a key nothing reads.
        get { return ObscuredPrefs.GetInt("CHEATER", 0); }
        set { ObscuredPrefs.SetInt("CHEATER", value); }
    }

    public static int ObscuredCheatCount
    {
        // This counter and the injection and speed-hack counters below each default to 0 and are
        // not listed in IntKey.
        get { return ObscuredPrefs.GetInt("OBSCURED_CHEAT", 0); }
        set { ObscuredPrefs.SetInt("OBSCURED_CHEAT", value); }
    }

    public static int InjectionCount
    {
        get { return ObscuredPrefs.GetInt("INJECTION_CHEAT", 0); }
        set { ObscuredPrefs.SetInt("INJECTION_CHEAT", value); }
    }

    public static int SpeedHackCount
    {
        get { return ObscuredPrefs.GetInt("SPEED_HACK", 0); }
        set { ObscuredPrefs.SetInt("SPEED_HACK", value); }
    }

    public static double MainCurrency
    {
        // Stored as a double with no explicit default. Prestige writes 0 here before anything
        // else.
        get { return ObscuredPrefs.GetDouble("MAIN_CURRENCY"); }
        set { ObscuredPrefs.SetDouble("MAIN_CURRENCY", value); }
    }

    public static long RainCachedPremiumCurrency
    {
        // The key drops the word Cached that the property name carries. Keep the string as it is
        // or stored amounts become unreachable.
        get { return ObscuredPrefs.GetLong("RAIN_PREMIUM_CURRENCY", 0); }
        set { ObscuredPrefs.SetLong("RAIN_PREMIUM_CURRENCY", value); }
    }

    public static long PremiumCurrency
    {
        // Prestige does not write this key, so premium currency survives a prestige reset.
        get { return ObscuredPrefs.GetLong("PREMIUM_CURRENCY"); }
        set { ObscuredPrefs.SetLong("PREMIUM_CURRENCY", value); }
    }

    public static long RainCachedRelics
    {
        get { return ObscuredPrefs.GetLong("RAIN_RELICS_CURRENCY", 0); }
        set { ObscuredPrefs.SetLong("RAIN_RELICS_CURRENCY", value); }
    }

    public static long Relics
    {
        // Prestige also leaves relics alone, unlike MainCurrency.
        get { return ObscuredPrefs.GetLong("RELICS_CURRENCY"); }
        set { ObscuredPrefs.SetLong("RELICS_CURRENCY", value); }
    }

    public static string TournamentJoinID
    {
        // No default is passed, so the library's own empty-key result comes back before a
        // tournament ID has been stored.
        get { return ObscuredPrefs.GetString("TOURNAMENT_JOIN_ID"); }
        set { ObscuredPrefs.SetString("TOURNAMENT_JOIN_ID", value); }
    }

    public static long TournamentPoint
    {
        // Stored as a long, matching the TOURNAMENT_POINT entry in LongKey.
        get { return ObscuredPrefs.GetLong("TOURNAMENT_POINT"); }
        set { ObscuredPrefs.SetLong("TOURNAMENT_POINT", value); }
    }
    public static int IAPPurchaseSuccess
    {
        // No default is passed here or in the next getter, so the library's own fallback applies.
        get { return ObscuredPrefs.GetInt("IAP_PURCHASE_SUCCESS"); }
        set { ObscuredPrefs.SetInt("IAP_PURCHASE_SUCCESS", value); }
    }
    public static long PurchasedPremiumCurrency
    {
        get { return ObscuredPrefs.GetLong("PURCHASED_PREMIUM_CURRENCY"); }
        set { ObscuredPrefs.SetLong("PURCHASED_PREMIUM_CURRENCY", value); }
    }


    public static long TournamentMaxStageReached
    {
        // This and the master-level counterpart below are longs with no explicit default.
        get { return ObscuredPrefs.GetLong("TOURNAMENT_MAX_STAGE_REACHED"); }
        set { ObscuredPrefs.SetLong("TOURNAMENT_MAX_STAGE_REACHED", value); }
    }

    public static long TournamentMaxMasterLevelReached
    {
        get { return ObscuredPrefs.GetLong("TOURNAMENT_MAX_MASTER_LEVEL_REACHED"); }
        set { ObscuredPrefs.SetLong("TOURNAMENT_MAX_MASTER_LEVEL_REACHED", value); }
    }

    public static int TournamentMonsterDefeated
    {
        // Tournament counters like this one are stored separately from the lifetime KILLED_ and
        // hit counters further down.
        get { return ObscuredPrefs.GetInt("TOURNAMENT_MONSTER_DEFEATED"); }
        set { ObscuredPrefs.SetInt("TOURNAMENT_MONSTER_DEFEATED", value); }
    }

    public static int TournamentBossDefeated
    {
        get { return ObscuredPrefs.GetInt("TOURNAMENT_BOSS_DEFEATED"); }
        set { ObscuredPrefs.SetInt("TOURNAMENT_BOSS_DEFEATED", value); }
    }

    public static int TournamentCriticalHitTriggered
    {
        get { return ObscuredPrefs.GetInt("TOURNAMENT_CRITICAL_HIT_TRIGGERED"); }
        set { ObscuredPrefs.SetInt("TOURNAMENT_CRITICAL_HIT_TRIGGERED", value); }
    }

    public static int TournamentWeakPointHit
    {
        get { return ObscuredPrefs.GetInt("TOURNAMENT_WEAK_POINT_HIT"); }
        set { ObscuredPrefs.SetInt("TOURNAMENT_WEAK_POINT_HIT", value); }
    }
    public static int TourmanentSkeletorDefeated
    {
        get { return ObscuredPrefs.GetInt("TOURNAMENT_SKELETOR_DEFEATED"); }
        set { ObscuredPrefs.SetInt("TOURNAMENT_SKELETOR_DEFEATED", value); }
    }

    public static void SetTournamentActiveSkillTriggered(int id, int triggeredCount)
    {
        // Overwrites the count for that skill id rather than adding to it. Id 2 writes the
        // TOURNAMENT_TRIGGER_ACTIVE_SKILL_2 key.
        ObscuredPrefs.SetInt(TournamentActiveSkillKey + id, triggeredCount);
    }

    public static int GetTournamentActiveSkillTriggered(int id)
    {
        // Returns 0 for a skill id that has never been triggered.
        return ObscuredPrefs.GetInt(TournamentActiveSkillKey + id, 0);
    }

    public static void SetOptOut(string CascadeId, bool value)
    {
        // The id string is appended as given, so two ids differing only in case or spacing map to
        // different keys.
        ObscuredPrefs.SetBool(CascadeIDOptOut + CascadeId, value);
    }

    public static bool GetOptOut(string CascadeId)
    {
        // Reads false until a value is stored for that id.
        return ObscuredPrefs.GetBool(CascadeIDOptOut + CascadeId, false);
    }

    public static void SetJoinedLeaderboard(string CascadeId, string value)
    {
        // Keyed per string id, like the opt-out flag, and read back by GetJoinedLeaderboard.
        ObscuredPrefs.SetString(JoinedLB + CascadeId, value);
    }

    public static string GetJoinedLeaderboard(string CascadeId)
    {
        return ObscuredPrefs.GetString(JoinedLB + CascadeId, string.Empty);
    }

    public static void SetCascadeRewarded(string CascadeId, bool value)
    {
        // Records per string id whether the reward was given. GetCascadeRewarded reads false until
        // then.
        ObscuredPrefs.SetBool(CascadeIDRewarded + CascadeId, value);
    }

    public static bool GetCascadeRewarded(string CascadeId)
    {
        return ObscuredPrefs.GetBool(CascadeIDRewarded + CascadeId, false);
    }

    public static bool IsTimeTravelling
    {
        // Defaults to false and is not listed in BoolKey.
        get { return ObscuredPrefs.GetBool("IS_TIME_TRAVELLING", false); }
        set { ObscuredPrefs.SetBool("IS_TIME_TRAVELLING", value); }
    }

    public static long CachedRelics
    {
        // This key is distinct from RELICS_CURRENCY and RAIN_RELICS_CURRENCY, so three separate
        // relic amounts can coexist.
        get { return ObscuredPrefs.GetLong("CACHED_RELICS_CURRENCY", 0); }
        set { ObscuredPrefs.SetLong("CACHED_RELICS_CURRENCY", value); }
    }

    public static string CachedRemoteCredits
    {
        get { return ObscuredPrefs.GetString("CACHED_REMOTE_CREDITS"); }
        set { ObscuredPrefs.SetString("CACHED_REMOTE_CREDITS", value); }
    }

    public static bool IsTutorial
    {
        // Defaults to true, like IsNewGame, so a fresh store starts in the tutorial state.
        get { return ObscuredPrefs.GetBool("IS_TUTORIAL", true); }
        set { ObscuredPrefs.SetBool("IS_TUTORIAL", value); }
    }

    /// <summary>
    /// server time that player last in game
    /// </summary>
    public static int LastSystemGameTime
    {
        // Returns -1 before the first write, which keeps a never-set value apart from a stored 0.
        get { return ObscuredPrefs.GetInt("LAST_SYSTEM_GAME_TIME", -1); }
        set { ObscuredPrefs.SetInt("LAST_SYSTEM_GAME_TIME", value); }
    }

    /// <summary>
    /// Last server time of local time 
    /// </summary>
    public static int LastEffectiveServerGameTime
    {
        // The stored key is LAST_GAME_TIME even though the property name differs. It also returns
        // -1 until written.
        get { return ObscuredPrefs.GetInt("LAST_GAME_TIME", -1); }
        set { ObscuredPrefs.SetInt("LAST_GAME_TIME", value); }
    }

    public static int OfflineTime
    {
        // Stored as an int and reads 0 until written.
        get { return ObscuredPrefs.GetInt("OFFLINE_TIME", 0); }
        set { ObscuredPrefs.SetInt("OFFLINE_TIME", value); }
    }

    public static int EnemyIndex
    {
        // Prestige writes this back to 0 along with TotalRound.
        get { return ObscuredPrefs.GetInt("ENEMY_INDEX", 0); }
        set { ObscuredPrefs.SetInt("ENEMY_INDEX", value); }
    }

    public static int TotalRound
    {
        get { return ObscuredPrefs.GetInt("TOTAL_ROUND", 0); }
        set { ObscuredPrefs.SetInt("TOTAL_ROUND", value); }
    }

    public static bool IsOnProgress
    {
        // Defaults to true, and Prestige writes true again, so reads after a prestige match a
        // fresh store.
        get { return ObscuredPrefs.GetBool("IS_ON_PROGRESS", true); }
        set { ObscuredPrefs.SetBool("IS_ON_PROGRESS", value); }
    }

    public static bool BossPaused
    {
        // Reads false until set and is not touched by Prestige.
        get { return ObscuredPrefs.GetBool("BOSS_PAUSED", false); }
        set { ObscuredPrefs.SetBool("BOSS_PAUSED", value); }
    }

    public static double OfflineBonus
    {
        // Prestige writes 0 here, the same as the getter's default.
        get { return ObscuredPrefs.GetDouble("OFFLINE_BONUS", 0); }
        set { ObscuredPrefs.SetDouble("OFFLINE_BONUS", value); }
    }

    ///////////////////
    /// Active Skill
    ///////////////////
    public static int GetActiveSkillCoolDownTime(int id)
    {
        // Id 3 reads ACTIVE_SKILL_COOL_DOWN3 and returns 0 when nothing was stored. Prestige
        // writes 0 for every id in the active skill table.
        return ObscuredPrefs.GetInt(ActiveSkillCoolDownKey + id, 0);
    }

    public static void SetActiveSkillCoolDownTime(int id, int time)
    {
        ObscuredPrefs.SetInt(ActiveSkillCoolDownKey + id, time);
    }

    ///////////////////
    /// Hero
    ///////////////////
    public static int HighestHero
    {
        // Defaults to 1 rather than 0, and Prestige writes 1 back, so a reset matches a fresh
        // store.
        get { return ObscuredPrefs.GetInt("HIGHEST_HERO", 1); }
        set { ObscuredPrefs.SetInt("HIGHEST_HERO", value); }
    }

    public static float FairyDPSMultiplier
    {
        // Defaults to 1 until written, and Prestige restores 1.
        get { return ObscuredPrefs.GetFloat("FAIRY_DPS_MODIFIER", 1); }
        set { ObscuredPrefs.SetFloat("FAIRY_DPS_MODIFIER", value); }
    }

    public static int LastActiveEffect
    {
        // Returns -1 while no effect has been stored, the same sentinel style used by the
        // free-upgrade times below.
        get { return ObscuredPrefs.GetInt("LAST_ACTIVE_EFFECT", -1); }
        set { ObscuredPrefs.SetInt("LAST_ACTIVE_EFFECT", value); }
    }

    public static int FreeUpgradeTime
    {
        // Reads -1 before the first write, separating a never-set time from a stored 0.
        get { return ObscuredPrefs.GetInt("FREE_UPGRADE_TIME", -1); }
        set { ObscuredPrefs.SetInt("FREE_UPGRADE_TIME", value); }
    }

    public static int LastFreeUpgradeResetTime
    {
        get { return ObscuredPrefs.GetInt("LAST_FREE_UPGRADE_RESET_TIME", -1); }
        set { ObscuredPrefs.SetInt("LAST_FREE_UPGRADE_RESET_TIME", value); }
    }

    public static void SetHeroLevel(int id, int level)
    {
        // Writes the level under HERO_ plus the id, such as HERO_4 for id 4.
        ObscuredPrefs.SetInt(HeroKey + id, level);
    }

    public static int GetHeroLevel(int id)
    {
        // Absent keys default to 1 for ids 0 and 1 and to 0 for every other id. On a fresh store
        // GetHeroLevel(1) is 1 and GetHeroLevel(2) is 0. Prestige writes those same values
        // explicitly.
        return ObscuredPrefs.GetInt(HeroKey + id, (id == 0 || id == 1) ? 1 : 0);
    }

    public static void SetHeroDeadTime(int id, float time)
    {
        ObscuredPrefs.SetFloat(HeroDeadKey + id, time);
    }

    public static float GetHeroDeadTime(int id)
    {
        // Returns -1f while nothing is stored. Prestige writes 0 instead, so after a prestige the
        // read is 0, not -1.
        return ObscuredPrefs.GetFloat(HeroDeadKey + id, -1f);
    }

    public static void SetHeroEvolveCount(int id, int count)
    {
        // Prestige writes 0 here for every hero except id 0.
        ObscuredPrefs.SetInt(HeroEvolveKey + id, count);
    }

    public static int GetHeroEvolveCount(int id)
    {
        return ObscuredPrefs.GetInt(HeroEvolveKey + id, 0);
    }

    ///////////////////
    /// Artifact
    ///////////////////
    public static void SetArtifactLevel(int id, int level)
    {
        ObscuredPrefs.SetInt(ArtifactKey + id, level);
    }

    public static int GetArtifactLevel(int id)
    {
        // Artifact levels default to 0, and Prestige does not reset them.
        return ObscuredPrefs.GetInt(ArtifactKey + id, 0);
    }

    public static void SetArtifactOrder(int id, int order)
    {
        ObscuredPrefs.SetInt(ArtifactOrderKey + id, order);
    }

    public static int GetArtifactOrder(int id)
    {
        // Returns 999 for any artifact whose order was never stored.
        return ObscuredPrefs.GetInt(ArtifactOrderKey + id, 999);
    }

    ///////////////////
    /// ActiveSkill
    ///////////////////

    public static void SetActiveSkillLevel(int id, int level)
    {
        // Prestige writes 0 here for each id found in hero 0's Skills collection.
        ObscuredPrefs.SetInt(ActiveSkillKey + id, level);
    }

    public static int GetActiveSkillLevel(int id)
    {
        return ObscuredPrefs.GetInt(ActiveSkillKey + id, 0);
    }

    ///////////////////
    /// Passive Skill
    ///////////////////
    public static bool VerifyPassiveSkill(int heroID, int index)
    {
        // Formats the key from both numbers, so hero 2 with index 4 reads PASSIVE_SKILL_2-4, and
        // returns false when that key is absent.
        return ObscuredPrefs.GetBool(string.Format(PassiveSkillKey, heroID, index), false);
    }

    public static void UnlockPassiveSkill(int heroID, int index)
    {
        // Unlocking writes true under the same formatted key Verify reads.
        ObscuredPrefs.SetBool(string.Format(PassiveSkillKey, heroID, index), true);
    }

    public static void LockPassiveSkill(int heroID, int index)
    {
        // Locking writes false instead of deleting, so the key exists afterwards but reads the
        // same as an absent one.
        ObscuredPrefs.SetBool(string.Format(PassiveSkillKey, heroID, index), false);
    }

    ///////////////////
    /// Achievement
    ///////////////////
    public static bool IsAchievementReward(int id)
    {
        // True while the reward level trails the achievement level. Level 3 with reward level 1
        // gives true. On a fresh store both are 0, so it gives false.
        return GetAchievementRewardLevel(id) < GetAchievementLevel(id);
    }

    public static void SetAchievementLevel(int id, int level)
    {
        // Compared against the reward level by IsAchievementReward, so raising this without
        // raising the reward level makes a reward pending.
        ObscuredPrefs.SetInt(AchievementKey + id, level);
    }

    public static int GetAchievementLevel(int id)
    {
        return ObscuredPrefs.GetInt(AchievementKey + id, 0);
    }

    public static void SetAchievementRewardLevel(int id, int reward)
    {
        // Keeping this equal to the achievement level makes IsAchievementReward false again for
        // that id.
        ObscuredPrefs.SetInt(AchievementRewardKey + id, reward);
    }

    public static int GetAchievementRewardLevel(int id)
    {
        return ObscuredPrefs.GetInt(AchievementRewardKey + id, 0);
    }

    public static void SetAchievementProgress(int id, double progress)
    {
        // Progress is a double per id under ACHIEVEMENT_PROGRESS_ and defaults to 0.
        ObscuredPrefs.SetDouble(AchievementProgressKey + id, progress);
    }

    public static double GetAchievementProgress(int id)
    {
        return ObscuredPrefs.GetDouble(AchievementProgressKey + id, 0);
    }

    //This is for lifetime achievements
    public static int KilledMonster
    {
        get { return ObscuredPrefs.GetInt("KILLED_MONSTER", 0); }
        set { ObscuredPrefs.SetInt("KILLED_MONSTER", value); }
    }

    public static int KilledBoss
    {
        get { return ObscuredPrefs.GetInt("KILLED_BOSS", 0); }
        set { ObscuredPrefs.SetInt("KILLED_BOSS", value); }
    }

    public static int KilledChestMonster
    {
        get { return ObscuredPrefs.GetInt("KILLED_CHEST_MONSTER", 0); }
        set { ObscuredPrefs.SetInt("KILLED_CHEST_MONSTER", value); }
    }

    public static int TotalMonstersDefeated
    {
        // Stored under its own key, separate from KILLED_MONSTER, so the two counts can differ.
        get { return ObscuredPrefs.GetInt("TOTAL_MONSTERS_DEFEATED", 0); }
        set { ObscuredPrefs.SetInt("TOTAL_MONSTERS_DEFEATED", value); }
    }

    public static int GetFairy
    {
        get { return ObscuredPrefs.GetInt("GET_FAIRY", 0); }
        set { ObscuredPrefs.SetInt("GET_FAIRY", value); }
    }

    public static int CriticalHit
    {
        get { return ObscuredPrefs.GetInt("CRITICAL_HIT", 0); }
        set { ObscuredPrefs.SetInt("CRITICAL_HIT", value); }
    }

    public static int WeakPointHit
    {
        get { return ObscuredPrefs.GetInt("WEAK_POINT_HIT", 0); }
        set { ObscuredPrefs.SetInt("WEAK_POINT_HIT", value); }
    }

    public static int CastSkills
    {
        get { return ObscuredPrefs.GetInt("CAST_SKILLS", 0); }
        // Lifetime counters like this one default to 0 and are not touched by Prestige.
        set { ObscuredPrefs.SetInt("CAST_SKILLS", value); }

    }

    public static int RevivedHeroes
    {
        get { return ObscuredPrefs.GetInt("REVIVED_HEROES", 0); }
        set { ObscuredPrefs.SetInt("REVIVED_HEROES", value); }

    }

    public static double CollectedGold
    {
        // Stored as a double like MainCurrency, which a prestige resets, while this total is left
        // alone.
        get { return ObscuredPrefs.GetDouble("COLLECTED_GOLD", 0); }
        set { ObscuredPrefs.SetDouble("COLLECTED_GOLD", value); }
    }

    public static long CollectedRelics
    {
        // A long lifetime total under its own key, distinct from the Relics balance.
        get { return ObscuredPrefs.GetLong("COLLECTED_RELICS", 0); }
        set { ObscuredPrefs.SetLong("COLLECTED_RELICS", value); }
    }

    public static long CollectedTournamentPoints
    {
        get { return ObscuredPrefs.GetLong("COLLECTED_TOURNAMENT_POINTS", 0); }
        set { ObscuredPrefs.SetLong("COLLECTED_TOURNAMENT_POINTS", value); }
    }

    public static int SalvagedArtifacts
    {
        get { return ObscuredPrefs.GetInt("SALVAGED_ARTIFACTS", 0); }
        set { ObscuredPrefs.SetInt("SALVAGED_ARTIFACTS", value); }
    }

    public static long TapAllTimes
    {
        // A long, unlike most counters here, matching its LongKey entry.
        get { return ObscuredPrefs.GetLong("TAP_ALL_TIMES", 0); }
        set { ObscuredPrefs.SetLong("TAP_ALL_TIMES", value); }
    }

    public static int PrestigeTimes
    {
        get { return ObscuredPrefs.GetInt("PRESTIGE_TIMES", 0); }
        // Prestige does not change this count.
        set { ObscuredPrefs.SetInt("PRESTIGE_TIMES", value); }
    }

    public static int HeroLevelUpTimes
    {
        get { return ObscuredPrefs.GetInt("HERO_LEVEL_UP_TIMES", 0); }
        set { ObscuredPrefs.SetInt("HERO_LEVEL_UP_TIMES", value); }
    }

    public static int TotalTournamentsJoined
    {
        get { return ObscuredPrefs.GetInt("TOTAL_TOURNAMENTS_JOINED", 0); }
        set { ObscuredPrefs.SetInt("TOTAL_TOURNAMENTS_JOINED", value); }
    }

    public static int GetPurchaseRecord(int id)
    {
        // Returns 0 for an id never purchased. The setter replaces the stored value rather than
        // adding to it.
        return ObscuredPrefs.GetInt(PurchaseRecordKey + id, 0);
    }
    public static void SetPurchaseRecord(int id, int value)
    {
        ObscuredPrefs.SetInt(PurchaseRecordKey + id, value);
    }

    public static int StoreMonsterCountModifier
    {
        // Prestige writes 0 here, the same as its default.
        get { return ObscuredPrefs.GetInt("STORE_MONSTER_COUNT_MODIFIER", 0); }
        set { ObscuredPrefs.SetInt("STORE_MONSTER_COUNT_MODIFIER", value); }
    }

    public static float StoreDPSMultiplier
    {
        // Defaults to 1, and Prestige restores 1. The three permanent multipliers below also
        // default to 1 but are left unchanged by Prestige.
        get { return ObscuredPrefs.GetFloat("STORE_DPS_MODIFIER", 1); }
        set { ObscuredPrefs.SetFloat("STORE_DPS_MODIFIER", value); }
    }

    public static float StoreDPSPermanentMultiplier
    {
        get { return ObscuredPrefs.GetFloat("STORE_DPS_PERMANENT_MODIFIER", 1); }
        set { ObscuredPrefs.SetFloat("STORE_DPS_PERMANENT_MODIFIER", value); }
    }

    public static float StoreGoldPermanentMultiplier
    {
        get { return ObscuredPrefs.GetFloat("STORE_GOLD_PERMANENT_MODIFIER", 1); }
        set { ObscuredPrefs.SetFloat("STORE_GOLD_PERMANENT_MODIFIER", value); }
    }

    public static float StoreRelicsPermanentMultiplier
    {
        get { return ObscuredPrefs.GetFloat("STORE_RELICS_PERMANENT_MODIFIER", 1); }
        set { ObscuredPrefs.SetFloat("STORE_RELICS_PERMANENT_MODIFIER", value); }
    }

    public static bool IsGuardianShield
    {
        // The shield flag and its duration in GuardianShieldTime are separate keys, so each is
        // written on its own.
        get { return ObscuredPrefs.GetBool("IS_GUARDIAN_SHIELD", false); }
        set { ObscuredPrefs.SetBool("IS_GUARDIAN_SHIELD", value); }
    }

    public static int GuardianShieldTime
    {
        get { return ObscuredPrefs.GetInt("GUARDIAN_SHIELD_TIME", 0); }
        set { ObscuredPrefs.SetInt("GUARDIAN_SHIELD_TIME", value); }
    }

    public static bool GetEaster2017BundlePurchased(int id)
    {
        // The id sits between the prefix and the _PURCHASED suffix. A missing key reads false.
        return ObscuredPrefs.GetBool(Easter2017BundleKey + id + "_PURCHASED", false);
    }

    public static void SetEaster2017BundlePurchased(int id, bool value)
    {
        ObscuredPrefs.SetBool(Easter2017BundleKey + id + "_PURCHASED", value);
    }

    public static string EasterEventEndDate
    {
        // Returns string.Empty until an end date is stored.
        get { return ObscuredPrefs.GetString("EASTER_EVENT_END_DATE", string.Empty); }
        set { ObscuredPrefs.SetString("EASTER_EVENT_END_DATE", value); }
    }

    public static string ThirtyMinuteGameSave
    {
        // Returns the literal default until a value is stored.
        get { return ObscuredPrefs.GetString("TEST_THIRTY", "default"); }
        set { ObscuredPrefs.SetString("TEST_THIRTY", value); }
    }

    public static string GameLanguage
    {
        // Returns English until a language has been stored.
        get { return ObscuredPrefs.GetString("GAME_LANGUAGE", "English"); }
        set { ObscuredPrefs.SetString("GAME_LANGUAGE", value); }
    }

    // Prestige Related

    public static double TotalHeroLevel
    {
        // Kept as a double. Prestige does not reset it.
        get { return ObscuredPrefs.GetDouble("TOTAL_HERO_LEVELS", 0); }
        set { ObscuredPrefs.SetDouble("TOTAL_HERO_LEVELS", value); }
    }

    public static double PrestigeTime
    {
        get { return ObscuredPrefs.GetDouble("PRESTIGE_TIME", 0); }
        set { ObscuredPrefs.SetDouble("PRESTIGE_TIME", value); }
    }

    public static int HighestRound
    {
        // Separate from TotalRound. Prestige resets TotalRound but not this value.
        get { return ObscuredPrefs.GetInt("HIGHEST_ROUND", 0); }
        set { ObscuredPrefs.SetInt("HIGHEST_ROUND", value); }
    }

    public static double TimePlayedInSeconds
    {
        // The key is TIME_PLAYED. The value is a double, in seconds going by the property name.
        get { return ObscuredPrefs.GetDouble("TIME_PLAYED", 0); }
        set { ObscuredPrefs.SetDouble("TIME_PLAYED", value); }
    }

    public static int RatingStatus
    {
        get { return ObscuredPrefs.GetInt("RATING_STATUS", 0); }
        set { ObscuredPrefs.SetInt("RATING_STATUS", value); }
    }

    public static int ArtifactRandomSeed
    {
        // A fixed seed is returned until one is stored, so every fresh store starts from the same
        // value.
        get { return ObscuredPrefs.GetInt("ARTIFACT_RANDOM_SEED", 13457); }
        set { ObscuredPrefs.SetInt("ARTIFACT_RANDOM_SEED", value); }
    }

    public static bool FirstTimePurchaseArtifact
    {
        // Defaults to true, so a fresh store counts as never having bought an artifact.
        get { return ObscuredPrefs.GetBool("FIRST_TIME_PURCHASE_ARTIFACT", true); }
        set { ObscuredPrefs.SetBool("FIRST_TIME_PURCHASE_ARTIFACT", value); }
    }

    public static int NewsVersion
    {
        // Returns -1 until a version has been stored.
        get { return ObscuredPrefs.GetInt("NEWS_VERSION", -1); }
        set { ObscuredPrefs.SetInt("NEWS_VERSION", value); }
    }

    // Settings Related

    public static bool VoiceOverOn
    {
        // The sound, music and notification settings all default to true, so a missing key means
        // on.
        get { return ObscuredPrefs.GetBool("VOICEOVER_ON", true); }
        set { ObscuredPrefs.SetBool("VOICEOVER_ON", value); }
    }

    public static bool SfxOn
    {
        get { return ObscuredPrefs.GetBool("SFX_ON", true); }
        set { ObscuredPrefs.SetBool("SFX_ON", value); }
    }

    public static bool MusicOn
    {
        get { return ObscuredPrefs.GetBool("MUSIC_ON", true); }
        set { ObscuredPrefs.SetBool("MUSIC_ON", value); }
    }

    public static bool NotificationOn
    {
        get { return ObscuredPrefs.GetBool("NOTIFICATION_ON", true); }
        set { ObscuredPrefs.SetBool("NOTIFICATION_ON", value); }
    }

    public static bool ResetPowerCoreReward
    {
        // Defaults to true until false is stored.
        get { return ObscuredPrefs.GetBool("RESET_POWER_CORE_REWARD", true); }
        set { ObscuredPrefs.SetBool("RESET_POWER_CORE_REWARD", value); }
    }

    public static void SetPowerCoreDamageModifier(int heroId, float value)
    {
        ObscuredPrefs.SetFloat(PowerCoreDamageModifierKey + heroId, value);
    }

    public static float GetPowerCoreDamageModifier(int heroId)
    {
        // Defaults to 0, unlike the store multipliers, which default to 1.
        return ObscuredPrefs.GetFloat(PowerCoreDamageModifierKey + heroId, 0);
    }

    public static int PowerCoreRewardAvailabilities
    {
        get { return ObscuredPrefs.GetInt("POWER_CORE_REWARD_AVAILABILIES", 0); }
        set { ObscuredPrefs.SetInt("POWER_CORE_REWARD_AVAILABILIES", value); }
    }

    public static int PowerCoreToysCount
    {
        get { return ObscuredPrefs.GetInt("POWER_CORE_TOYS_COUNT", 0); }
        set { ObscuredPrefs.SetInt("POWER_CORE_TOYS_COUNT", value); }
    }

    public static long MainHeroCustomization
    {
        // Stored as a long under HERO_CUSTOMIZATION_0. The extend value below uses a separate key.
        get { return ObscuredPrefs.GetLong("HERO_CUSTOMIZATION_0", 0); }
        set { ObscuredPrefs.SetLong("HERO_CUSTOMIZATION_0", value); }
    }

    public static long MainHeroCustomizationExtend
    {
        get { return ObscuredPrefs.GetLong("HERO_CUSTOMIZATION_EXTEND_0", 0); }
        set { ObscuredPrefs.SetLong("HERO_CUSTOMIZATION_EXTEND_0", value); }
    }

    public static string GetSelectedCustomization(string catergory)
    {
        // The category is appended verbatim, so hairstyle reads SELECTED_CUSTOMIZATION_hairstyle.
        // No default is passed for a missing key.
        return ObscuredPrefs.GetString(SelectedCustomizationKey + catergory);
    }

    public static void SetSelectedCustomization(string catergory, string value)
    {
        ObscuredPrefs.SetString(SelectedCustomizationKey + catergory, value);
    }

    /// <summary>
    /// unlock achievement by key .. false is not unlock and true is unlock
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool GetAchievementAcquired(int id)
    {
        // Only a stored 1 reads as acquired. Any other stored int, or an absent key, reads false.
        return ObscuredPrefs.GetInt(PostedAchievementKey + id, 0) == 1;
    }

    public static void SetAchievementAcquired(int id, bool achieved = false)
    {
        // The flag parameter defaults to false, so calling this with only an id clears the
        // acquired state instead of setting it.
        ObscuredPrefs.SetInt(PostedAchievementKey + id, achieved ? 1 : 0);
    }

    public static bool GetTryPostAchievement(int id)
    {
        // Same int-backed 1-or-0 scheme as the posted flag, under the TRY_POST_ACHIEVEMENT_
        // prefix.
        return ObscuredPrefs.GetInt(TryPostAchievementKey + id, 0) == 1;
    }

    public static void SetTryPostAchievement(int id, bool needToTry = false)
    {
        // Calling with only an id writes 0, clearing the retry flag.
        ObscuredPrefs.SetInt(TryPostAchievementKey + id, needToTry ? 1 : 0);
    }

    public static string LastCloudUpdate
    {
        // Returns a single dash until a value is stored.
        get { return ObscuredPrefs.GetString("LAST_CLOUD_UPDATE", "-"); }
        set { ObscuredPrefs.SetString("LAST_CLOUD_UPDATE", value); }
    }

    public static string SaveTime
    {
        get { return ObscuredPrefs.GetString("SAVE_TIME"); }
        set { ObscuredPrefs.SetString("SAVE_TIME", value); }
    }

    public static float TotalArtifactDamageModifier
    {
        // Defaults to 0. Prestige does not touch it.
        get { return ObscuredPrefs.GetFloat("TOTAL_ARTIFACT_DAMAGE_MODIFIER", 0); }
        set { ObscuredPrefs.SetFloat("TOTAL_ARTIFACT_DAMAGE_MODIFIER", value); }
    }

    public static bool AutoSaveEnabled
    {
        // Defaults to true. This class does not read it itself.
        get { return ObscuredPrefs.GetBool("AUTOSAVE_ENABLED", true); }
        set { ObscuredPrefs.SetBool("AUTOSAVE_ENABLED", value); }
    }

    public static int TimeTravelPotion
    {
        // An int count that defaults to 0 and is left unchanged by Prestige.
        get { return ObscuredPrefs.GetInt("TIME_TRAVEL_POTION", 0); }
        set { ObscuredPrefs.SetInt("TIME_TRAVEL_POTION", value); }
    }

    public static bool IsReceivedTournamentReward
    {
        get { return ObscuredPrefs.GetBool("IS_RECEIVED_TOURNAMENT_REWARD", false); }
        set { ObscuredPrefs.SetBool("IS_RECEIVED_TOURNAMENT_REWARD", value); }
    }

    // Tournament Reward

    public static int CachedTimeTravelPotionReward
    {
        // These cached tournament reward amounts each default to 0 under keys that appear in none
        // of the key arrays.
        get { return ObscuredPrefs.GetInt("CACHED_TIME_TRAVEL_POTION_REWARD", 0); }
        set { ObscuredPrefs.SetInt("CACHED_TIME_TRAVEL_POTION_REWARD", value); }
    }

    public static long CachedGemReward
    {
        get { return ObscuredPrefs.GetLong("CACHED_GEM_REWARD", 0); }
        set { ObscuredPrefs.SetLong("CACHED_GEM_REWARD", value); }
    }

    public static long CachedKeyReward
    {
        get { return ObscuredPrefs.GetLong("CACHED_KEY_REWARD", 0); }
        set { ObscuredPrefs.SetLong("CACHED_KEY_REWARD", value); }
    }

    public static int CachedWeaponPointReward
    {
        get { return ObscuredPrefs.GetInt("CACHED_WEAPON_POINT_REWARD", 0); }
        set { ObscuredPrefs.SetInt("CACHED_WEAPON_POINT_REWARD", value); }
    }

    public static long CachedTournamentPointReward
    {
        get { return ObscuredPrefs.GetLong("CACHED_TOURNAMENT_POINT_REWARD", 0); }
        set { ObscuredPrefs.SetLong("CACHED_TOURNAMENT_POINT_REWARD", value); }
    }

    // Weapon system related

    public static void SetDefeatedMonsterCountId(int id, int value)
    {
        // Writes the count for that id, replacing any earlier value.
        ObscuredPrefs.SetInt(DefeatedMonsterCountId + id, value);
    }

    public static int GetDefeatedMonsterCountId(int id)
    {
        return ObscuredPrefs.GetInt(DefeatedMonsterCountId + id, 0);
    }

    public static void SetDefeatedMonsterTournamentCountId(int id, int value)
    {
        ObscuredPrefs.SetInt(DefeatedMonsterTournamentCountId + id, value);
    }

    public static int GetDefeatedTournamentMonsterCountId(int id)
    {
        // Reads the same DefeatedMonsterTournamentCountId key that
        // SetDefeatedMonsterTournamentCountId writes, despite the different word order in the
        // method names.
        return ObscuredPrefs.GetInt(DefeatedMonsterTournamentCountId + id, 0);
    }

    public static void SetWeaponLevel(int id, int newLevel)
    {
        ObscuredPrefs.SetInt(WeaponKey + id, newLevel);
    }

    public static int GetWeaponLevel(int id)
    {
        // Weapon levels default to 0. IntKey lists ids 1 to 20.
        return ObscuredPrefs.GetInt(WeaponKey + id, 0);
    }

    public static int WeaponCollectionLevel
    {
        get { return ObscuredPrefs.GetInt("WEAPON_COLLECTION_LEVEL", 0); }
        set { ObscuredPrefs.SetInt("WEAPON_COLLECTION_LEVEL", value); }
    }

    public static float GetWeaponModifier(int id)
    {
        // Defaults to 0f for an id never written.
        return ObscuredPrefs.GetFloat(WeaponModifierKey + id, 0f);
    }

    public static void SetWeaponModifier(int id, float newModifier)
    {
        ObscuredPrefs.SetFloat(WeaponModifierKey + id, newModifier);
    }

    public static int WeaponPoints
    {
        get { return ObscuredPrefs.GetInt("WEAPON_POINTS", 0); }
        set { ObscuredPrefs.SetInt("WEAPON_POINTS", value); }
    }

    public static int WeaponRandomSeed
    {
        // Like ArtifactRandomSeed, a fixed value is returned until a seed is stored.
        get { return ObscuredPrefs.GetInt("WEAPON_RANDOM_SEED", 12467); }
        set { ObscuredPrefs.SetInt("WEAPON_RANDOM_SEED", value); }
    }

    // Bingo related stuff
    public static string CurrentEventId
    {
        get { return ObscuredPrefs.GetString("CURRENT_EVENT_ID"); }
        set { ObscuredPrefs.SetString("CURRENT_EVENT_ID", value); }
    }

    public static string WaitingOnPrizes
    {
        // The key carries an _ID suffix that the property name lacks.
        get { return ObscuredPrefs.GetString("WAITING_ON_PRIZES_ID"); }
        set { ObscuredPrefs.SetString("WAITING_ON_PRIZES_ID", value); }
    }

    // In-Game Events Related

    public static bool WelcomeCNY2017
    {
        // Reads true until false is stored.
        get { return ObscuredPrefs.GetBool("WELCOME_CNY_2017", true); }
        set { ObscuredPrefs.SetBool("WELCOME_CNY_2017", value); }
    }


    public static bool WelcomeEaster2017
    {
        get { return ObscuredPrefs.GetBool("WELCOME_EASTER_2017", true); }
        set { ObscuredPrefs.SetBool("WELCOME_EASTER_2017", value); }
    }

    public static string BingoEaster2017
    {
        // Returns string.Empty until written. The prize record below follows the same pattern.
        get { return ObscuredPrefs.GetString("BINGO_EASTER_2017", string.Empty); }
        set { ObscuredPrefs.SetString("BINGO_EASTER_2017", value); }
    }

    public static string BingoEasterPrizeRecord2017
    {
        get { return ObscuredPrefs.GetString("BINGO_EASTER_PRIZE_RECORD_2017", string.Empty); }
        set { ObscuredPrefs.SetString("BINGO_EASTER_PRIZE_RECORD_2017", value); }
    }

    public static int BingoPoint
    {
        get { return ObscuredPrefs.GetInt("BINGO_POINT_2017", 0); }
        set { ObscuredPrefs.SetInt("BINGO_POINT_2017", value); }
    }
    public static string CachedPrizes
    {
        // No default is passed, unlike the neighbouring bingo strings, which pass string.Empty.
        get { return ObscuredPrefs.GetString("BINGO_CACHED_PRIZES"); }
        set { ObscuredPrefs.SetString("BINGO_CACHED_PRIZES", value); }
    }

    public static string EasterEggCollected
    {
        get { return ObscuredPrefs.GetString("EASTER_EGG_COLLECTED", string.Empty); }
        set { ObscuredPrefs.SetString("EASTER_EGG_COLLECTED", value); }
    }

    public static string LastEasterBingoDate
    {
        get { return ObscuredPrefs.GetString("LAST_EASTER_BINGO_DATE_2017", string.Empty); }
        set { ObscuredPrefs.SetString("LAST_EASTER_BINGO_DATE_2017", value); }
    }

    public static int ContinuousEasterBingoDay
    {
        // An int day count that defaults to 0.
        get { return ObscuredPrefs.GetInt("CONTINUOUS_EASTER_BINGO_DAY_2017", 0); }
        set { ObscuredPrefs.SetInt("CONTINUOUS_EASTER_BINGO_DAY_2017", value); }
    }


    public static int TodayBingoHit
    {
        get { return ObscuredPrefs.GetInt("TODAY_BINGO_HIT_2017", 0); }
        set { ObscuredPrefs.SetInt("TODAY_BINGO_HIT_2017", value); }
    }

    // Life Hacks

    public static float FairyCountDown
    {
        // Returns -1f until a countdown has been stored.
        get { return ObscuredPrefs.GetFloat("FAIRY_COUNT_DOWN", -1f); }
        set { ObscuredPrefs.SetFloat("FAIRY_COUNT_DOWN", value); }
    }

    /// <summary>
    /// Writes the per-run values back to their starting state, then saves. Currencies other than
    /// MainCurrency, artifacts, achievements, permanent multipliers and lifetime counters are not
    /// written by this method.
    /// </summary>
    public static void Prestige()
    {
        MainCurrency = 0;

        // Each key of DataCenter.HeroDataDic is used as a hero id, and each value's Skills
        // collection drives what gets reset for that hero.
        foreach (var pair in DataCenter.HeroDataDic)
        {
            // Hero 0
            if (pair.Key == 0)
            {
                // Level 1 for hero 0 is the same value GetHeroLevel returns for id 0 on a fresh
                // store.
                SetHeroLevel(pair.Key, 1);

                // For hero 0 the Skills entries are used as active skill ids, so each listed
                // active skill's level drops to 0.
                foreach (var id in pair.Value.Skills)
                {
                    SetActiveSkillLevel(id, 0);
                }
            }
            else
            {
                SetHeroEvolveCount(pair.Key, 0);
                // Id 1 goes back to level 1 and every other hero to 0, matching GetHeroLevel's
                // defaults.
                SetHeroLevel(pair.Key, pair.Key == 1 ? 1 : 0);
                // Writes 0, not the -1f that GetHeroDeadTime returns for a missing key.
                SetHeroDeadTime(pair.Key, 0);
                // Here Skills.Count is only used as a count of passive indexes: a count of 10
                // locks indexes 0 to 9 for that hero, the range BoolKey lists.
                for (int i = 0; i < pair.Value.Skills.Count; i++) LockPassiveSkill(pair.Key, i);
            }
        }

        // Cooldowns are cleared for every id in the active skill table, not only hero 0's skills.
        foreach (var pair in DataCenter.ActiveSkillDataDic)
        {
            SetActiveSkillCoolDownTime(pair.Key, 0);
        }

        HighestHero = 1;

        // Round and enemy position restart from 0.
        TotalRound = 0;
        EnemyIndex = 0;
        IsOnProgress = true;
        OfflineBonus = 0;
        // Restores the getter's own default of 1.
        FairyDPSMultiplier = 1;

        //Artifact Modifiers
        StoreDPSMultiplier = 1;
        // Only StoreDPSMultiplier and this modifier are reset. The permanent store multipliers
        // keep their values.
        StoreMonsterCountModifier = 0;

        // Runs after all the writes above, so registered objects save after the reset. An object
        // that writes one of these same keys would replace the reset value before the flush.
        Save();
    }

    /// <summary>
    /// Lets each registered object write its state, then flushes the prefs store once. The flush
    /// comes last so the objects' writes are included in it.
    /// </summary>
    public static void Save()
    {
        foreach (var save in SaveObjectList)
        {
            // Calls run in list order. An exception from one call propagates out of this method,
            // skipping the remaining objects and the flush.
            save.Save();
        }

        // Flushes everything written through ObscuredPrefs so far, including the values the
        // property setters wrote directly.
        ObscuredPrefs.Save();
    }

    public static void DeleteAll()
    {
        // Clears the stored prefs without calling Save or touching SaveObjectList. Afterwards the
        // getters return their defaults, so IsNewGame reads true and HighestHero reads 1.
        ObscuredPrefs.DeleteAll();
    }
}
