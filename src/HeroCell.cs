/*
 * Shows one hero row: name, icon, evolve frame, level, damage, and a three-price action button.
 * The first press upgrades, unlocks the next skill, evolves or revives, depending on the hero's
 * state. UpdateInformations loads the hero for RowNumber and derives the skill slots and remaining
 * levels. UpdateProgressiveInformations must run after it, because it reads those values to choose
 * executeActionType and the button texts. Every upgrade press starts a cooldown of about one
 * second; during it, ShowHeroDetail only ends the cooldown instead of opening the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This cell class represents hero
/// </summary>
public class HeroCell : GameTableViewCell
{
    /// <summary>
    /// The action the first button performs, chosen in UpdateProgressiveInformations and carried
    /// out in OnFirstClick.
    /// </summary>
    public enum ButtonAction
    {
        Upgrade,
        Skill,
        Evolve,
        Recover,
    }

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text name;

    [SerializeField]
    private Text level;

    [SerializeField]
    private GameObject[] levelSet;

    [SerializeField]
    private Text description;

    [SerializeField]
    private GameObject[] dpsSet;

    [SerializeField]
    private Text price;

    [SerializeField]
    private HeroUpgradeButton levelupButton;

    // Switch levelup button image normal / silver
    [SerializeField]
    private ImageSetter levelupButtonImage;

    [SerializeField]
    private StatusSetter[] statusSetters;

    [SerializeField]
    private StatusSetter[] textStatusSetters;

    [SerializeField]
    private Text buttonDescription;

    [SerializeField]
    private SkillSetter skillSetter;

    [SerializeField]
    private GameObject[] dieBlock;

    [SerializeField]
    private GameObject[] lockObjects;

    [SerializeField]
    private NoticeIcon notice;

    [SerializeField]
    private Text countDownText;

    [SerializeField]
    private Image frame;

    // Temp field that stores hero data
    private Hero data;

    /// <summary>
    /// -1 means no skill is waiting to be unlocked.
    /// </summary>
    private int unlockSkillId = -1;

    /// <summary>
    /// Stays -1 until UpdateInformations runs; UpgradeHero skips the purchase while it is -1.
    /// </summary>
    private int heroId = -1;

    /// <summary>
    /// How many price buttons are usable, as reported by levelupButton.UpdateActiveButton; 0 means
    /// none.
    /// </summary>
    private int activeButton;

    /// <summary>
    /// MaxLevel minus Level; zero or less means no levels remain, which switches the button to
    /// evolve.
    /// </summary>
    private int upgradableLevel;

    /// <summary>
    /// The number of skills the current level allows, compared with the skills already owned.
    /// </summary>
    private int availableSkillForUnlock;

    private bool isAddedListener;

    private ButtonAction executeActionType;

    /// <summary>
    /// Set to false while the post-upgrade cooldown is running.
    /// </summary>
    private bool isShowDetail = true;

    /// <summary>
    /// Seconds of cooldown left. Every upgrade press resets it to 1, so repeated presses extend the
    /// cooldown.
    /// </summary>
    private float disableTime = 0;

    private IEnumerator temporarilyDisableFunction;

    public override void UpdateInformations()
    {
        // The countdown follows the hero the row shows now.
        if (isAddedListener)
        {
            this.data.DeadTimer.OnCounting -= CountDown;
            this.data.DeadTimer.OnTimeIsUp -= Completed;
        }
        this.data = DataCenter.Instance.GetHeroByOrder(this.RowNumber);
        this.data.DeadTimer.OnCounting += CountDown;
        this.data.DeadTimer.OnTimeIsUp += Completed;
        isAddedListener = true;
        int lv = this.data.Level;
        this.levelupButton.id = data.Id;
        this.heroId = data.Id;

        this.name.text = Localization.Get(data.Data.Name);
        this.icon.sprite = HeroesTableView.Sprites.GetSpriteByName(data.Data.Icon);

        int evolveCount = GameSave.GetHeroEvolveCount(this.data.Id);

        // The thresholds are walked from highest to lowest and the first one reached wins. With
        // EvolveLevel {0, 5, 10} and 7 evolves, index 1 is chosen. EvolveLevelFrame must line up
        // with EvolveLevel, and a count below every threshold leaves the frame unchanged.
        for(int i = GameSetting.EvolveLevel.Length - 1; i >= 0; i--)
        {
            if(evolveCount >= GameSetting.EvolveLevel[i])
            {
                this.frame.sprite = HeroesTableView.Sprites.GetSpriteByName(GameSetting.EvolveLevelFrame[i]);
                break;
            }
        }
        
        if (this.data.IsAvaliable)
        {
            SystemExtensions.SetActive(levelSet, true);
            SystemExtensions.SetActive(dpsSet, true);
            this.level.text = lv.ToString();
            this.description.text = this.data.Damage.ToDecimalDisplay(1);
        }
        else
        {
            SystemExtensions.SetActive(levelSet, false);
            SystemExtensions.SetActive(dpsSet, false);
        }

        // Unavailable heroes have their icon tinted dark grey.
        this.icon.color = data.IsAvaliable ? new Color32(255, 255, 255, 255) : new Color32(50, 50, 50, 255);

        this.availableSkillForUnlock = GameSetting.GetSkillUnlockedCount(lv);
        this.upgradableLevel = data.MaxLevel - data.Level;

        // Passing the remaining levels lets the button cap its 1, 10 and 100 steps.
        levelupButton.MaxUpgradeLevel = upgradableLevel;
    }

    private void OnDisable()
    {
        isShowDetail = true;
    }

    /// <summary>
    /// The action is chosen in priority order: unlocking a skill first, then evolving once no
    /// levels remain, and otherwise a normal upgrade.
    /// </summary>
    public override void UpdateProgressiveInformations()
    {
        this.unlockSkillId = -1;

        if (this.data.IsAvaliable)
        {
            if (this.data.IsAlive)
            {
                levelupButtonImage.NormalSprite = HeroesTableView.Sprites.GetSpriteByName("btn");
                double totalPrice;
                if (data.OwnedSkill.Count < this.availableSkillForUnlock)
                {
                    // The owned count is used as the index, so the next skill in list order is
                    // offered; with 2 owned and 3 allowed, Skills[2] is unlocked.
                    this.unlockSkillId = data.Data.Skills[this.data.OwnedSkill.Count];
                    // Only the price written to the out parameter is used; the return value is
                    // ignored.
                    DataCenter.Instance.CheckPassiveSkillPrice(this.heroId, this.unlockSkillId, out totalPrice);
                    this.buttonDescription.text = Localization.Get("txt_unlock_skill");
                    this.executeActionType = ButtonAction.Skill;
                    this.levelupButton.AllowMultipleButton = false;
                }
                else if (this.upgradableLevel <= 0)
                {
                    this.buttonDescription.text = Localization.Get("txt_master_evolve");
                    totalPrice = this.data.EvolveCost;
                    this.executeActionType = ButtonAction.Evolve;
                    this.levelupButton.AllowMultipleButton = false;
                }
                else
                {
                    this.buttonDescription.text = string.Format(Localization.Get("txt_level_up_dps"), this.data.DamageIncrease.ToDecimalDisplay());
                    totalPrice = this.data.BaseUpgradePrice;
                    this.executeActionType = ButtonAction.Upgrade;
                    this.levelupButton.AllowMultipleButton = true;
                }

                this.price.text = string.Empty + totalPrice.ToDecimalDisplay();

                // Affordability is judged by comparing MainCurrency with whichever price was
                // chosen above.
                bool isBuyable = DataCenter.Instance.MainCurrency >= totalPrice;
                SystemExtensions.SetStatus(this.statusSetters, isBuyable ? ButtonStatus.Normal : ButtonStatus.Deactive);

                if (this.upgradableLevel <= 0 || !isBuyable)
                {
                    levelupButton.Refresh();
                }
            }
            else
            {
                // A dead hero offers revive only. The buttons look normal only when
                // CheckReviveCost returns true, and the long cost is shown without decimal
                // formatting.
                levelupButtonImage.NormalSprite = HeroesTableView.Sprites.GetSpriteByName("btn_die");
                long totalPrice;
                SystemExtensions.SetStatus(this.statusSetters, (DataCenter.Instance.CheckReviveCost(data.Id, out totalPrice, 0f)) ? ButtonStatus.Normal : ButtonStatus.Deactive);
                this.levelupButton.AllowMultipleButton = false;

                this.price.text = string.Empty + totalPrice;
                this.executeActionType = ButtonAction.Recover;
                this.buttonDescription.text = Localization.Get("txt_recover");
            }

            SystemExtensions.SetActive(dieBlock, !data.IsAlive);
            SystemExtensions.SetActive(lockObjects, false);
            this.notice.SetStatus(false);
        }
        else
        {
            levelupButtonImage.NormalSprite = HeroesTableView.Sprites.GetSpriteByName("btn");
            bool isBuyable = DataCenter.Instance.MainCurrency >= data.BaseUpgradePrice;
            SystemExtensions.SetStatus(this.statusSetters, isBuyable ? ButtonStatus.Normal : ButtonStatus.Deactive);
            this.levelupButton.AllowMultipleButton = false;

            // Price and DPS are revealed only for the hero right after HighestHero: with
            // HighestHero 4, hero 5 shows them and hero 6 shows "???". isBuyable and the notice
            // still use the real price.
            if(data.Id <= GameSave.HighestHero + 1)
            {
                this.price.text = string.Empty + data.BaseUpgradePrice.ToDecimalDisplay();
                this.buttonDescription.text = string.Format(Localization.Get("txt_unlock_dps"), data.DamageIncrease.ToDecimalDisplay());
            }
            else
            {
                 this.price.text = "???";
                this.buttonDescription.text = string.Format(Localization.Get("txt_unlock_dps"), "???");
            }

            this.executeActionType = ButtonAction.Upgrade;
            SystemExtensions.SetActive(dieBlock, false);
            SystemExtensions.SetActive(lockObjects, true);
            this.notice.SetStatus(isBuyable);
        }

        // Button i's text looks active only when i < activeButton; with activeButton 2, texts 0
        // and 1 are normal and text 2 is deactive. textStatusSetters needs at least ButtonCount
        // entries.
        this.activeButton = this.levelupButton.UpdateActiveButton();
        for (int i = 0; i < this.levelupButton.ButtonCount; ++i)
        {
            textStatusSetters[i].SetUIActive(this.activeButton > i);
        }
    }

    private void CountDown(float remain, float total)
    {
        // The remaining time is rounded to a whole number of seconds before formatting.
        this.countDownText.text = string.Format(Localization.Get("txt_time_return"), SystemExtensions.ToTimeFormat(Mathf.RoundToInt(remain)));
    }

    private void Completed(int timerId)
    {
    }

    /// <summary>
    /// Upgrade returns early because UpgradeHero already refreshes the row on success. The other
    /// actions always refresh after the attempt and make the icon glow only when the action
    /// succeeds.
    /// </summary>
    public void OnFirstClick()
    {
        switch(executeActionType)
        {
            case ButtonAction.Upgrade:
                UpgradeHero(1, 1);
                return;
            case ButtonAction.Skill:
                if (SceneInstance<ActionController>.Instance.PurchasePassiveSkill(this.heroId, this.unlockSkillId, this.data.OwnedSkill.Count))
                {
                    this.icon.transform.SetGlowFrame();
                }
                break;
            case ButtonAction.Evolve:
                if (SceneInstance<ActionController>.Instance.EvolveHero(this.heroId))
                {
                    this.icon.transform.SetGlowFrame();
                }
                break;
            case ButtonAction.Recover:
                if (SceneInstance<ActionController>.Instance.ReviveHero(this.heroId, 0f))
                {
                    this.icon.transform.SetGlowFrame();
                }
                break;
        }

        this.UpdateInformations();
        this.UpdateProgressiveInformations();
    }

    public void OnSecondClick()
    {
        // With activeButton at 2 or more, the ten-level step is affordable and is bought. With
        // exactly 1, the amount CheckHeroUpgradableLevel reports is bought instead.
        if (this.activeButton != 0)
        {
            if (this.activeButton >= 2)
            {
                UpgradeHero(10, 2);
            }
            else
            {
                UpgradeHero(DataCenter.Instance.CheckHeroUpgradableLevel(this.heroId), 2);
            }
        }
    }

    public void OnThirdClick()
    {
        if (this.activeButton != 0)
        {
            // This mirrors OnSecondClick for the hundred-level step, which needs activeButton of
            // at least 3.
            if (this.activeButton >= 3)
            {
                UpgradeHero(100, 3);
            }
            else
            {
                UpgradeHero(DataCenter.Instance.CheckHeroUpgradableLevel(this.heroId), 3);
            }
        }
    }

    private void UpgradeHero(int amount, int buttonId)
    {
        if (this.heroId != -1)
        {
            // Captured before the upgrade call, so it reflects whether the hero was available
            // before this purchase.
            bool isHeroPurchased = !this.data.IsAvaliable;
            // The amount is capped by the remaining levels: with 7 left, pressing 100 asks for 7.
            if (SceneInstance<ActionController>.Instance.UpgradeHero(this.heroId, Mathf.Min(this.upgradableLevel, amount)))
            {
                if (isHeroPurchased)
                {
                    MainUIController.Instance.HeroPurchasedEffect(this.data.Id, this.icon.transform.position);
                }
                else
                {
                    MainUIController.Instance.UpgradeEffect(this.data.Id);
                }

                this.icon.transform.SetGlowFrame();

                this.UpdateInformations();
                this.UpdateProgressiveInformations();
            }
        }

        // The cooldown starts even when the upgrade failed or heroId is unset.
        this.disableTime = 1f;
        // Only one cooldown coroutine runs at a time; later presses only reset disableTime.
        if (isShowDetail)
        {
            isShowDetail = false;
            this.temporarilyDisableFunction = TemporarilyDisableDetail();
            StartCoroutine(temporarilyDisableFunction);
        }
    }

    private IEnumerator TemporarilyDisableDetail()
    {
        // The countdown moves in 0.2-second steps, so a full second takes five waits, and a reset
        // partway through adds more steps.
        while(disableTime > 0)
        {
            yield return new WaitForSeconds(0.2f);
            disableTime -= 0.2f;
        }

        this.isShowDetail = true;
    }

    /// <summary>
    /// Show detail popup
    /// </summary>
    public void ShowHeroDetail()
    {
        // During the cooldown, a tap stops the coroutine and allows details again without opening
        // the popup, so the next tap opens it.
        if (this.isShowDetail)
        {
            // The static selection is set before the popup is queued, so the passive skill table
            // sizes its rows for this hero.
            HeroPassiveSkillTableView.SelectedHeroId = heroId;
            System.Collections.Hashtable setting = new System.Collections.Hashtable();
            setting["title"] = Localization.Get("txt_master");
            setting["name"] = Localization.Get(data.Data.Name);
            setting["lv"] = string.Format(Localization.Get("txt_level") + ". <color=#D2BB3CFF>{0}</color>", data.Level);
            setting["dps"] = string.Format(Localization.Get("txt_dps_colon") + ". <color=#D2BB3CFF>{0}</color>", data.Damage.ToDecimalDisplay());
            setting["description"] = Localization.Get(data.Data.Description);
            setting["id"] = heroId;
            setting["prefab"] = data.Data.PrefabName;
            // Unlocked means the hero has at least one level.
            setting["isUnlocked"] = data.Level > 0;
            setting["icon"] = data.Data.DetailIcon;
			setting["WeaponPage"] = false;
            setting["weaponDesc"] = string.Format(Localization.Get("txt_weapon_level"), GameSave.GetWeaponLevel(heroId), GameSave.GetWeaponModifier(heroId).ToPercentage());
			setting[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.HeroDetailPopup);
            PopupManager.Instance.AddPopupToQueueAndShow(setting);
        }
        else
        {
            if(temporarilyDisableFunction != null)
            {
                StopCoroutine(temporarilyDisableFunction);
            }
            this.isShowDetail = true;
        }
    }
}
