/*
 * Data for one bingo prize entry: the unlock condition and amount, prize names, amounts, images
 * and localization keys, a frame image, a hidden flag and an order value.
 */
using System.Collections.Generic;

public class BingoPrizeData
{
    public BingoPrizeData() {

    }

    public int Id { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// 언락 조건
    /// </summary>
    public string UnlockCondition { get; set; }

    /// <summary>
    /// 언락 조건 ex 100 ruby
    /// </summary>
    public int UnlockAmount { get; set; }
    public List<string> Prizes { get; set; }
    public List<int> PrizesAmount { get; set; }
    public List<string> PrizeImage { get; set; }
    public List<string> PrizeLocalization { get; set; }
    public string FrameImage { get; set; }
    public bool HiddenCondition { get; set; }
    public int Order { get; set; }
    public string CustomizationMark { get; set; }
    public string UnlockConditionLocalization { get; set; }
}
