/*
 * One row of the active skill list. UpdateInformations reads the static and dynamic data for the
 * skill at this row and fills in the name, icon, level badge and description.
 * UpdateProgressiveInformations works out whether the button can be used and sets the price,
 * label, lock overlays, notice dot and button style to match. Id 10 is handled apart as the
 * prestige entry: it has no level or price, and both its button and its detail view open the
 * prestige screen. A successful upgrade redraws both parts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using CalviNor;

public class ActiveSkillCell : GameTableViewCell {
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text name;

    [SerializeField]
    private Text level;

    [SerializeField]
    private GameObject levelSet;

    [SerializeField]
    private Text description;

    [SerializeField]
    private RectTransform descriptionBox;

    [SerializeField]
    private Text price;

    [SerializeField]
    private Button levelupButton;

    public Button LevelupButton {
        get {
            return levelupButton;
        }
    }

    [SerializeField]
    private Text buttonDescription;

    [SerializeField]
    private GameObject[] lockObjects;

    [SerializeField]
    private NoticeIcon notice;

    [SerializeField]
    private StatusSetter[] buttonStyleSetter;

    private string popupDescriptionText;

    protected int id;
    protected ActiveSkillData data;
    protected ActiveSkill skillData;
    protected int skillLevel;

    private bool isUpgradable;

    private string cellDescription;
    private string popupDescription;

    public override void UpdateInformations() {
        // Rows are counted from 1 here, so row 1 shows the skill at order 0.
        int index = RowNumber - 1;
        data = DataCenter.Instance.GetActiveSkillDataByOrder(index);
        id = data.Id;
        name.text = Localization.Get(data.Name);
        icon.sprite = MainHeroTableView.Sprites.GetSpriteByName(data.MenuIcon);

        skillData = DataCenter.Instance.ActiveSkillDynamicData[id];
        skillLevel = skillData.Level;
        // Skills not yet owned (level 0) get a dark grey tint; owned skills are left untinted.
        icon.color = skillLevel > 0 ? new Color32(255, 255, 255, 255) : new Color32(50, 50, 50, 255);

        // The level badge is hidden for the prestige entry and for skills that are not owned.
        if(id == 10 || skillLevel == 0)
            levelSet.SetActive(false);
        else {
            levelSet.SetActive(true);
            level.text = string.Format("{0}", skillData.Level);
        }

        string cloudDesc = Localization.Get(data.Description);
        string popupDesc = Localization.Get(data.Info);

        // DescriptionVariable gives the number of placeholders in the localized text. With 2, it
        // fills scaled power and then period; with 1, only scaled power; any other value leaves
        // the text unformatted. For example, a power of 0.25 with a display multiplier of 100
        // shows as 25.
        switch(data.DescriptionVariable) {
            case 2:
                cellDescription = string.Format(cloudDesc, skillData.Power * data.VariableDisplayMultiplier, skillData.Peroid);
                popupDescription = string.Format(popupDesc, skillData.Power * data.VariableDisplayMultiplier, skillData.Peroid);
                break;
            case 1:
                cellDescription = string.Format(cloudDesc, skillData.Power * data.VariableDisplayMultiplier);
                popupDescription = string.Format(popupDesc, skillData.Power * data.VariableDisplayMultiplier);
                break;
            default:
                cellDescription = cloudDesc;
                popupDescription = popupDesc;
                break;
        }

        popupDescriptionText = popupDescription;
        description.text = cellDescription;
    }

    public override void UpdateProgressiveInformations() {
        if(id == 10) {
            // For the prestige entry, "upgradable" means time travel is unlocked. The label shows
            // either the prestige text or the level needed to unlock it.
            isUpgradable = DataCenter.Instance.CheckIsTimeTravelUnlocked();
            price.gameObject.SetActive(false);
            buttonDescription.text = isUpgradable ? Localization.Get("txt_prestige") : string.Format(Localization.Get("txt_unlock_level"), data.UnLockLevel);
            for(int i = 0 ; i < lockObjects.Length; i++) {
                lockObjects[i].SetActive(!isUpgradable);
            }

            notice.SetStatus(false);
        } else {
            // Vellafen's level gates the skill. Below UnLockLevel, the price is hidden and the button
            // stays locked however much currency there is.
            if(DataCenter.Instance.Vellafen.Level >= data.UnLockLevel) {
                double p;
                // The price comes back through p, and the return value says whether it can be
                // paid.
                isUpgradable = DataCenter.Instance.CheckActiveSkillPrice(id, out p);
                price.gameObject.SetActive(true);
                price.text = string.Empty + p.ToDecimalDisplay();
                if(skillLevel > 0) {
                    buttonDescription.text = Localization.Get("txt_level_up");
                    for(int i = 0 ; i < lockObjects.Length; i++) {
                        lockObjects[i].SetActive(false);
                    }
                    notice.SetStatus(false);
                } else {
                    // The notice dot appears only for a skill that is not owned yet but can be
                    // afforded, marking it ready for its first unlock.
                    notice.SetStatus(isUpgradable);
                    buttonDescription.text = Localization.Get("txt_unlock");
                    for(int i = 0 ; i < lockObjects.Length; i++) {
                        lockObjects[i].SetActive(true);
                    }
                }
            } else {
                price.gameObject.SetActive(false);
                buttonDescription.text = string.Format(Localization.Get("txt_unlock_level"), data.UnLockLevel);
                isUpgradable = false;
                for(int i = 0 ; i < lockObjects.Length; i++) {
                    lockObjects[i].SetActive(true);
                }
                notice.SetStatus(false);
            }
        }
        // The button style always follows isUpgradable as it stands after whichever branch ran.
        SystemExtensions.SetUIActive(buttonStyleSetter, isUpgradable);
    }

    public void OnButtonClick() {
        if(id == 10) {
            ActionController.Instance.ShowPrestige();
        } else {
            // isUpgradable comes from the last refresh. Only a successful upgrade triggers the
            // glow and the full redraw, since level, description and price all change.
            if(isUpgradable && ActionController.Instance.UpgradeActiveSkill(id)) {
                Extensions.SetGlowFrame(icon.transform);
                UpdateInformations();
                UpdateProgressiveInformations();
            }
        }
    }

    public void ShowDetail() {
        if(id == 10) {
            ActionController.Instance.ShowPrestige();
        } else {
            // The popup reads its fields by string key. Level, duration and cooldown arrive
            // already localized, with their values coloured through rich-text tags.
            Hashtable infomation = new Hashtable();
            infomation["id"] = data.Id;
            infomation["name"] = Localization.Get(data.Name);
            infomation["lv"] = string.Format(Localization.Get("txt_level") + ": <color=#D2BB3CFF>{0}</color>", skillLevel);
            infomation["duration"] = string.Format(Localization.Get("txt_duration") + ": <color=#D2BB3CFF>{0}</color>", skillData.Peroid + Localization.Get("txt_second"));
            infomation["coolDown"] = string.Format(Localization.Get("txt_cooldown") + ": <color=#D2BB3CFF>{0}</color>", skillData.CoolDown + Localization.Get("txt_second"));
            infomation["description"] = popupDescription;
            infomation["icon"] = MainHeroTableView.Sprites.GetSpriteByName(data.MenuIcon);
            infomation[PopupProperty.Prefab] = SceneInstance<CalviNor.PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SkillPopup);
            SceneInstance<CalviNor.PopupManager>.Instance.AddPopupToQueueAndShow(infomation);
        }
    }
}
