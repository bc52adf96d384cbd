/*
 * Fills one bingo prize cell. The header is a size-19 unlock condition, or "????" when the
 * condition is hidden, followed by one line per prize. A frame and an image are shown for each
 * prize slot that has a prize, and the rest are hidden. SetData must run before OnLocalize, which
 * rebuilds only the text from the stored data.
 */
using CalviNor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is a prize cell of bingo table.
/// </summary>
public class BingoPrizeCell : MonoBehaviour
{
    [SerializeField]
    protected Image bgFrame;

    [SerializeField]
    protected TextMeshProUGUI prizesText;

    [SerializeField]
    protected Image[] prizeFrames;
                 
    [SerializeField]
    protected Image[] prizeImages;

    protected BingoPrizeData data;

    /// <summary>
    /// Set the prize information.
    /// </summary>
    public void SetData(BingoPrizeData data)
    {
        this.data = data;

        string info = string.Format("<size=19>{0}</size>", data.HiddenCondition ? "????" :data.UnlockAmount + " " + Localization.Get(data.UnlockConditionLocalization)) + "\n";

        int i = 0;
        // i is declared outside the loop so the second loop can hide the slots that follow. For
        // example, 2 prizes and 4 slots show slots 0 and 1 and hide 2 and 3. Prizes beyond
        // prizeImages.Length are left out of the text too. prizeFrames must be at least as long as
        // prizeImages.
        for(; i < data.Prizes.Count && i < prizeImages.Length; i++)
        {
            info += data.PrizesAmount[i] + " " + Localization.Get(data.PrizeLocalization[i]);

            prizeFrames[i].gameObject.SetActive(true);
            prizeFrames[i].sprite = BingoController.Sprites.GetSpriteByName(data.FrameImage);
            prizeImages[i].sprite = BingoController.Sprites.GetSpriteByName(data.PrizeImage[i]);

            // Inside the loop this test always holds, so every prize line, including the last,
            // ends with a newline.
            if(i < data.Prizes.Count)
            {
                info += "\n";
            }
        }

        for(; i < prizeImages.Length; i++)
        {
            prizeFrames[i].gameObject.SetActive(false);
        }

        prizesText.text = info;

        bgFrame.sprite = BingoController.Sprites.GetSpriteByName(data.FrameImage);
    }

    /// <summary>
    /// Only the text is rebuilt here; sprites and slot visibility stay as SetData left them.
    /// </summary>
    public void OnLocalize()
    {
        string info = string.Format("<size=19>{0}</size>", data.HiddenCondition ? "????" : data.UnlockAmount + " " + Localization.Get(data.UnlockConditionLocalization)) + "\n";

        for(int i = 0; i < data.Prizes.Count && i < prizeImages.Length; i++)
        {
            info += data.PrizesAmount[i] + " " + Localization.Get(data.PrizeLocalization[i]);

            if(i < data.Prizes.Count)
            {
                info += "\n";
            }
        }
        prizesText.text = info;
    }
}
