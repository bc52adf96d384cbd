/*
 * Fills the reward page of the power core popup for a hero id, using the first entry in
 * PowerCoreDataDic whose HeroId matches. Awake publishes the component through the static
 * Instance, which PowerCorePopup calls when it switches to the reward page.
 */
using CalviNor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PowerCoreRewardPage : MonoBehaviour
{
    [SerializeField]
    private Image masterIcon;

    [SerializeField]
    private Text rewardDesc;

    [SerializeField]
    private TextMeshProUGUI redText;

    [SerializeField]
    private TextMeshProUGUI gemAmountText;

    [SerializeField]
    private Image rewardIcon;

    [SerializeField]
    private Image frame;

    public static PowerCoreRewardPage Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void SetRewardPage(int heroId)
    {
        // If no entry matches, nothing is changed and the page keeps what it showed last.
        foreach (PowerCoreData data in DataCenter.PowerCoreDataDic.Values)
        {
            if (data.HeroId == heroId)
            {
                masterIcon.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName("img_master" + heroId);
                // With no damage modifier yet (zero or less), the reward shown is a power-up: hero
                // 0 shows 0.5 as a percentage and other heroes show 1. Otherwise the reward shown
                // is 5 gems with frame_1.
                if (GameSave.GetPowerCoreDamageModifier(heroId) <= 0)
                {
                    if (heroId == 0)
                    {
                        rewardDesc.text = string.Format(Localization.Get("txt_powercore_hero_powerup_desc"), Localization.Get(data.Name), 0.5f.ToPercentage());
                    }
                    else
                    {
                        rewardDesc.text = string.Format(Localization.Get("txt_powercore_hero_powerup_desc"), Localization.Get(data.Name), 1f.ToPercentage());
                    }
                    redText.text = Localization.Get("txt_powercore_power_up");
                    rewardIcon.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName("icon_r" + heroId);
                    frame.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName("frame_0");
                }
                else
                {
                    rewardDesc.text = Localization.Get("txt_gems") + " x" + 5.ToString();
                    redText.text = 5.ToString() + " " + Localization.Get("txt_gems");
                    rewardIcon.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName("icon_gems");
                    frame.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName("frame_1");
                }
                // The gem amount reads x5 in both branches.
                gemAmountText.text = "x" + 5;
                // Stops at the first match, so duplicate HeroId entries after it are ignored.
                break;
            }
        }
    }

}
