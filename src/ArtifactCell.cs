/*
 * One row of the relic list. UpdateInformations finds this row's artifact id in DataCenter's list
 * and fills in the rarity stars, name, two-line description, icon and saved level.
 * UpdateProgressiveInformations decides whether the upgrade button is usable: a MaxLv of -1 means
 * no cap, and ArtifactTableView's free-upgrade flag makes any uncapped relic usable and labels the
 * button free. A successful upgrade redraws both parts. The row's own button opens a sell
 * confirmation popup, and the sale runs only when that popup is confirmed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class ArtifactCell : GameTableViewCell {
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image frame;

    [SerializeField]
    private Text name;

    [SerializeField]
    private Text level;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Text price;

    [SerializeField]
    private Button levelupButton;

    [SerializeField]
    private Text buttonDescription;

    [SerializeField]
    private GameObject[] rarityStars;

    [SerializeField]
    private StatusSetter[] buttonStyleSetter;

    private int id;
    public int Id {
        get {
            return id;
        }
    }
    private ArtifactData data;
    private ArtifactEffect effectData;
    private int artifactLevel;
    private bool isUpgradable;

	public override void UpdateInformations() {
        // RowNumber indexes ArtifactsList directly, so row 0 is the first entry.
        id = DataCenter.Instance.ArtifactsList[RowNumber];
        data = DataCenter.ArtifactDataDic[id];
        effectData = DataCenter.Instance.ArtifactEffect.GetArtifactEffect(id);

        rarityStars.SetActive(data.Rarity);

        name.text = Localization.Get(data.Name);
        // The first line shows the all-damage bonus as a percentage. The second formats the
        // localized description with MainEffect, multiplied by 100 when VariableFormat is
        // "Percentage" and rounded to two places, so 0.1234 becomes 12.34.
        description.text = string.Format("+{0} {1}", Localization.Get("txt_all_damage"), effectData.DamageEffect.ToPercentage());
        description.text += string.Format("\n" + Localization.Get(data.Description), SystemExtensions.Round(effectData.MainEffect * (data.VariableFormat.Equals("Percentage") ? 100 : 1), 2));

        artifactLevel = GameSave.GetArtifactLevel(id);
        icon.sprite = ArtifactTableView.Sprites.GetSpriteByName(data.IconName);
        level.text = artifactLevel.ToString();
    }

    public override void UpdateProgressiveInformations() {
        // A MaxLv of -1 means the relic has no level cap.
        if (data.MaxLv == -1 || artifactLevel < data.MaxLv)
        {
            long p;
            // The button is usable if the price can be paid or a free upgrade is active. The price
            // text is still shown during a free upgrade.
            isUpgradable = DataCenter.Instance.CheckArtifactUpgradePrice(id, out p) || ArtifactTableView.IsFreeUpgrade;
            price.gameObject.SetActive(true);
            price.text = string.Empty + p.ToDecimalDisplay();
            if (ArtifactTableView.IsFreeUpgrade) {
                buttonDescription.text = Localization.Get("txt_free");
            } else {
                buttonDescription.text = Localization.Get("txt_level_up");
            }
        } else {
            isUpgradable = false;
            price.gameObject.SetActive(false);
            buttonDescription.text = Localization.Get("txt_level_max");
        }

        SystemExtensions.SetUIActive(buttonStyleSetter, isUpgradable);
    }

    public void OnButtonClick() {
        // The free flag and the cap are checked again here, and the free flag is passed on so
        // UpgradeArtifact can skip charging.
        if ((isUpgradable || ArtifactTableView.IsFreeUpgrade)) {
            if (artifactLevel < data.MaxLv || data.MaxLv == -1) {
                if (ActionController.Instance.UpgradeArtifact(id, ArtifactTableView.IsFreeUpgrade)) {
                    Extensions.SetGlowFrame(icon.transform);
                    UpdateInformations();
                    UpdateProgressiveInformations();
                }

                SoundManager.Instance.Play("LevelUpSound");
            }
        }
    }
    
    public void OnCellButtonClick() {
        Hashtable info = new Hashtable();
        info[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.ArtifactPopup);
        long price, gem;
        // The gem value is put into the description text. The price goes in as cost and is
        // compared with premium currency to set isEnoughGem.
        DataCenter.Instance.CheckSellArtifactPrice(id, out price, out gem);
        info[PopupProperty.Description] = string.Format(Localization.Get("txt_salvage_artifact"), 
            Localization.Get(data.Name), gem);
        
        info["artifactIcon"] = ArtifactTableView.Sprites.GetSpriteByName(data.SpinIconName);
        info["cost"] = price;
        info["isEnoughGem"] = DataCenter.Instance.PremiumCurrency >= price;
        info["rarity"] = data.Rarity;
        // The confirm button has an empty label and calls SellArtifact; nothing is sold until it
        // is pressed.
        info[PopupProperty.ConfirmButton] = new ButtonFormat(string.Empty, SellArtifact);

        SceneInstance<CalviNor.PopupManager>.Instance.AddPopupToQueueAndShow(info);
    }

    void SellArtifact() {
        ActionController.Instance.SellArtifact(id);
    }
}
