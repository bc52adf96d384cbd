/// <summary>
/// Achievements by achievement table key, in the order of AchievementHandler's
/// GPGS_ACHIEVEMENT_ID_00..15; Count bounds the loops over all of them.
/// </summary>
public enum Achievement
{
    DEFEAT_MONSTERS = 0,
    COLLECT_GOLD = 1,
    REACH_STAGES = 2,
    COLLECT_KEYS = 3,
    OWN_ARTIFACTS = 4,
    SALVAGE_ARTIFACTS = 5,
    REACH_MASTER_DPS = 6,
    DEFEAT_BOSSES = 7,
    TAP_TAP_TAP = 8,
    TIME_TRAVEL = 9,
    LEVEL_UP_MASTERS = 10,
    DEFEAT_IMPS = 11,
    COLLECT_ORKO_PRESENTS = 12,
    GET_CRITICAL_HIT = 13,
    CAST_SKILLS = 14,
    TAP_WEAK_POINT = 15,
    REVIVE_HERO = 16,
    Count
}
