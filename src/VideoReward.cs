/*
 * Describes one rewarded-video reward by type, id and text, and builds its analytics label.
 */
using CalviNor;

public class VideoReward
{
    public VideoReward(VideoRewardType type, int id, string desc)
    {
        RewardType = type;
        Id = id;
        Description = desc;
    }

    public VideoRewardType RewardType { get; set; }
    public int Id { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// The enum member's name followed by "_Video: ", built on each read.
    /// </summary>
    public string FlurryType
    {
        get
        {
            return RewardType.ToString() + "_Video: ";
        }
    }
}
