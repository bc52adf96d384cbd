/*
 * Fills one day slot of the daily reward calendar from its zero-based index: a day label showing
 * index + 1, an icon named day_N, the quantity, a today or tomorrow tag, and a lock overlay on
 * past days.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardCell : MonoBehaviour
{
    [SerializeField]
    private Text dayText;

    [SerializeField]
    private Text quantityText;

    [SerializeField]
    private Image lockBG;

    [SerializeField]
    private Image rewardIcon;

    [SerializeField]
    private Text status;

    private int index = -1;

    public void SetIndex(int index)
    {
        this.index = index;
        DailyRewardData data = null;
        // When there is no data for the index, the cell returns early and keeps whatever it showed
        // before; only index is updated.
        if(!DataCenter.DailyRewardDataDic.TryGetValue(index, out data))
        {
            return;
        }

        int today = SceneInstance<DailyRewardHandler>.Instance.GetCurrentDailyRewardIndex();

        dayText.GetComponent<UILocalize>().Set("txt_daily_bonus_reward_day", index + 1);

        rewardIcon.sprite = DailyRewardHandler.Sprites.GetSpriteByName(string.Format("day_{0}", index + 1));
        float quantity = SceneInstance<DailyRewardHandler>.Instance.GetDailyRewardQuantity(index);

        // Percentage rewards are stored as fractions, so a quantity of 0.05 is shown as "5%".
        if(data.VariableFormat == "Percentage")
        {
            quantityText.GetComponent<UILocalize>().Set(data.ShortDesc, (quantity * 100f) + "%");
        }
        else
        {
            quantityText.GetComponent<UILocalize>().Set(data.ShortDesc, quantity);
        }

        // When the reward is not ready, the tags move back one slot. With today = 3 and the reward
        // ready, slot 3 reads today and slot 4 tomorrow; when it is not ready, slots 2 and 3 carry
        // those tags.
        int currentRewardDay = today + (SceneInstance<DailyRewardHandler>.Instance.IsDailyRewardReady ? 0 : -1);

        if(index == currentRewardDay)
        {
            // activeSelf is checked so SetActive is called only when the state actually changes.
            if(!status.gameObject.activeSelf)
            {
                status.gameObject.SetActive(true);
            }
            status.text = Localization.Get("txt_daily_bonus_today");
        }
        else if(index == currentRewardDay + 1)
        {
            if(!status.gameObject.activeSelf)
            {
                status.gameObject.SetActive(true);
            }
            status.text = Localization.Get("txt_daily_bonus_tomorrow");
        }
        else if(status.gameObject.activeSelf)
        {
            status.gameObject.SetActive(false);
        }

        // The lock uses the raw today index, not the shifted one, so every slot before it is
        // locked whether or not the reward is ready.
        lockBG.gameObject.SetActive(index < today);
    }
}
