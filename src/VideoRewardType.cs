/// <summary>
/// What a watched video pays for (ActionController.GetVideoReward); the name is also the
/// analytics label.
/// </summary>
public enum VideoRewardType
{
    Fairy,
    Shop,
    ActiveSkill,
    OfflineGold
}
