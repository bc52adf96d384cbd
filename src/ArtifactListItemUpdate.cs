/*
 * Fills the detail page for the artifact whose id is in ArtifactListPopup.SelectedArtifactId, and
 * refreshes it each time the page is enabled. An owned artifact (saved level above 0) shows values
 * from its computed ArtifactEffect. An unowned one is tinted black, shown at level 1, and uses the
 * table's base values. If the id is -1 or missing from DataCenter.ArtifactDataDic, nothing is
 * written and the page keeps what it last showed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ArtifactListItemUpdate : MonoBehaviour
{
    [SerializeField]
    private Text artifactName;
    [SerializeField]
    private Text lv;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text mainEffect;
    [SerializeField]
    private Text sideEffect;
    [SerializeField]
    private Text story;
    [SerializeField]
    protected GameObject[] rarityStars;

    private void OnEnable()
    {
        UpdatePage();
    }

    public void UpdatePage()
    {
        ArtifactData data;
        if (ArtifactListPopup.SelectedArtifactId != -1 && DataCenter.ArtifactDataDic.TryGetValue(ArtifactListPopup.SelectedArtifactId, out data))
        {
            artifactName.text = CalviNor.Localization.Get(data.Name);

            icon.sprite = ArtifactTableView.Sprites.GetSpriteByName(data.SpinIconName);
            icon.SetNativeSize();
            story.text = CalviNor.Localization.Get(data.Story);
            rarityStars.SetActive(data.Rarity);

            int curLv = GameSave.GetArtifactLevel(data.Id);
            if (curLv > 0)
            {
                ArtifactEffect artifactEffect = DataCenter.Instance.ArtifactEffect.GetArtifactEffect(data.Id);
                icon.color = Color.white;
                // The level number is wrapped in a rich-text colour tag after the localized
                // "level" word.
                lv.text = string.Format(CalviNor.Localization.Get("txt_level") + ". <color=#D2BB3CFF>{0}</color>", curLv);

                // When VariableFormat is "Percentage" the value is multiplied by 100 before
                // Round(2), e.g. a MainEffect of 0.125 becomes 12.5. The localized description
                // then formats that number into its {0} placeholder.
                mainEffect.text = string.Format(CalviNor.Localization.Get(data.Description),
                                                (artifactEffect.MainEffect * (data.VariableFormat.Equals("Percentage") ? 100 : 1)).Round(2)) ;

                sideEffect.text = string.Format("+{0} {1}", CalviNor.Localization.Get("txt_all_damage"),
                                                            (artifactEffect.DamageEffect).ToPercentage());
            }
            else
            {
                // An unowned artifact gets level 1 with InitValue and SideEffectValue instead of a
                // computed ArtifactEffect, so the lookup in DataCenter.Instance is skipped.
                icon.color = Color.black;
                lv.text = string.Format(CalviNor.Localization.Get("txt_level") + ". <color=#D2BB3CFF>{0}</color>", 1);
                mainEffect.text = string.Format(CalviNor.Localization.Get(data.Description),
                                                (data.InitValue * (data.VariableFormat.Equals("Percentage") ? 100: 1)).Round(2));

                sideEffect.text = string.Format("+{0} {1}", CalviNor.Localization.Get("txt_all_damage"),
                                                            (data.SideEffectValue).ToPercentage());
            }
        }
    }


}
