/*
 * Confirmation dialog for a customization item, filling its name, effect text, icon and
 * description on top of the shared popup setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationConfirmPopup : CalviNor.GeneralReusablePopup
{
    [SerializeField]
    protected TMPro.TextMeshProUGUI customizationName;
    [SerializeField]
    protected TMPro.TextMeshProUGUI effect;
    [SerializeField]
    protected Image effectIcon;
    [SerializeField]
    protected TMPro.TextMeshProUGUI customizationDesc;

    protected override void InitPopup()
    {
        base.InitPopup();
        CustomizationContentData c = (CustomizationContentData)parameters["data"];

        customizationName.text = CalviNor.Localization.Get(c.Name);
        // EffectValue is a fraction shown as a percentage: 0.125 becomes 12.5, which fills the
        // first placeholder of the localized effect format.
        effect.text = string.Format(CalviNor.Localization.Get(c.EffectDescription), (c.EffectValue * 100f).Round(2));
        // This description is shown unlocalized, unlike the base class's description text.
        customizationDesc.text = parameters[PopupProperty.Description].ToString();
        effectIcon.sprite = CustomizationMenuController.Sprites.GetSpriteByName(c.Icon);
        effectIcon.SetNativeSize();
    }
}
