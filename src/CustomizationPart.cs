/*
 * Drives one card in the customization menu for a single CustomizationContentData item.
 * SetCustomizationPart must run first: it stores the data that Lock, Purchase and Selected later
 * read, fills the name, price, icon and effect text, and clears the preview state. Lock and UnLock
 * switch the card between its locked look (dark overlay, unlock button, optional new badge) and
 * its unlocked look. Pressing unlock opens a confirmation popup whose confirm button calls
 * Purchase; toggling the card calls Selected, which either saves the selection or, for a locked
 * item, previews it by raising the icon and effect text above the other children.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using CalviNor;

public class CustomizationPart : Locker
{
    //Inspector setting.
    [SerializeField]
    protected ImageSetter lockImage;
    [SerializeField]
    protected Image selectedFrame;
    [SerializeField]
    protected Image blackImage;

    [SerializeField]
    protected Button unlockButton;
    [SerializeField]
    protected TextMeshProUGUI priceText;

    [SerializeField]
    protected Image iconImage;

    [SerializeField]
    protected TMProLocalize nameText;
    [SerializeField]
    protected TMProLocalize effectText;
    [SerializeField]
    protected RectTransform effectRecTransform;
    [SerializeField]
    protected Toggle selectionToggle;
    [SerializeField]
    protected PurchaseButtonChecker buttonChecker;

    [SerializeField]
    protected ImageSetter bgImage;

    [SerializeField]
    protected Image unlockFrame;
    [SerializeField]
    protected ImageSetter partFrame;

    [SerializeField]
    protected GameObject newAlert;

    /// <summary>
    /// Selected does nothing until this is set, so toggle changes before then are ignored.
    /// </summary>
    protected bool isInited = false;
    protected bool isPreviewing = false;
    /// <summary>
    /// Sibling indices saved when preview starts and restored when it ends.
    /// </summary>
    protected int iconSibling;
    protected int effectTextSibling;

    protected CustomizationContentData data;

    /// <summary>
    /// Anchored positions for the effect text area: Lock uses lockedPosition and UnLock uses
    /// unlockedPosition. The Vector3 values convert to Vector2 by dropping z.
    /// </summary>
    protected Vector2 lockedPosition = new Vector3(0f, 55f);
    protected Vector2 unlockedPosition = new Vector3(0, 19.22f);

    public Toggle SelectionToggle
    {
        get
        {
            return selectionToggle;
        }
    }

    public CustomizationContentData Data
    {
        get
        {
            return data;
        }
    }

    /// <summary>
    /// Sets the is previewing.
    /// </summary>
    /// <value>The is only preview.</value>
    public bool IsPreviewing
    {
        get
        {
            return isPreviewing;
        }
        set
        {
            // Acting only on a change keeps a second true from overwriting the saved indices with
            // the already-raised positions.
            if (isPreviewing != value)
            {
                if (value)
                {
                    iconSibling = iconImage.transform.GetSiblingIndex();
                    effectTextSibling = effectText.transform.GetSiblingIndex();

                    // Unity UI draws later siblings on top, so moving both to the end keeps the
                    // icon and effect text visible over the other children while previewing.
                    iconImage.transform.SetAsLastSibling();
                    effectText.transform.SetAsLastSibling();
                }
                else
                {
                    iconImage.transform.SetSiblingIndex(iconSibling);
                    effectText.transform.SetSiblingIndex(effectTextSibling);
                }
                isPreviewing = value;
            }
        }
    }

    public bool IsInited
    {
        get
        {
            return isInited;
        }
        set
        {
            isInited = value;
        }
    }

    /// <summary>
    /// Sets the customization part.
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetCustomizationPart(CustomizationContentData data)
    {
        this.data = data;
        this.nameText.Key = data.Name;
        // Purchasable items show the currency unit plus the formatted cost and point the button
        // checker at that currency and amount; other items show "???" and use Currency.NA, with
        // the button interactable in both cases.
        if (data.Purchasable)
        {
            priceText.text = GameSetting.GetUnit(data.PriceCurrency) + data.Cost.ToDecimalDisplay();
            buttonChecker.SetButtonInteractable = true;
            buttonChecker.SetTarget(data.PriceCurrency, data.Cost);
        }
        else
        {
            priceText.text = "???";
            buttonChecker.SetButtonInteractable = true;
            buttonChecker.SetTarget(Currency.NA, data.Cost);
        }
        // The icon is looked up by name in the menu's shared sprite reference and shown at its
        // native size.
        iconImage.sprite = CustomizationMenuController.Sprites.GetSpriteByName(data.Icon);
        iconImage.SetNativeSize();

        // The description is localized with EffectValue scaled to a percentage, e.g. 0.15 becomes
        // 15 before Round(2).
        effectText.Set(data.EffectDescription, (data.EffectValue * 100f).Round(2));

        selectedFrame.enabled = false;

        // Resetting preview last puts the icon and effect text of a card that was previewing back
        // at their saved indices.
        IsPreviewing = false;
    }

    /// <summary>
    /// Lock this instance.
    /// </summary>
    public override void Lock()
    {
        lockImage.SetStatus(ButtonStatus.Deactive);
	    partFrame.SetStatus(ButtonStatus.Deactive);

        unlockFrame.enabled = false;
        blackImage.enabled = true;

        // Lock reads data, so SetCustomizationPart must have been called first. The unlock button
        // and the new badge appear only when the plugin reports the item available, and the badge
        // also needs NewSign.
        bool isAvailable = PluginWrapper.Instance.CheckCustomizationAvailability(data);
        unlockButton.gameObject.SetActive(isAvailable);
        if (isAvailable)
        {
            newAlert.SetActive(data.NewSign);
        }
        else
        {
            newAlert.SetActive(false);
        }

        effectRecTransform.anchoredPosition = lockedPosition;
    }

    /// <summary>
    /// UnLock this instance.
    /// </summary>
    public override void UnLock()
    {
        lockImage.SetStatus(ButtonStatus.Normal);
	    partFrame.SetStatus(ButtonStatus.Normal);

        unlockFrame.enabled = true;
        blackImage.enabled = false;

        unlockButton.gameObject.SetActive(false);
        newAlert.SetActive(false);
        effectRecTransform.anchoredPosition = unlockedPosition;
    }

    /// <summary>
    /// Shows the unlock confirmation popup.
    /// </summary>
    public void UnlockButtonClicked()
    {
        Hashtable ht = new Hashtable();
        // The confirm button calls Purchase and cancel only dismisses. The description reuses the
        // price text, so a non-purchasable item shows "???" there.
        ht[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.CustomizationConfirmPopup);
        ht[PopupProperty.ConfirmButton] = new ButtonFormat("txt_confirm", Purchase);
        ht[PopupProperty.DismissButton] = new ButtonFormat("txt_cancel");
        ht[PopupProperty.Description] = string.Format(Localization.Get("txt_unlock_prize_popup_desc"), priceText.text);
        ht["data"] = this.data;
        SceneInstance<PopupManager>.Instance.ShowPopup(ht, SceneInstance<SpinResultHandler>.Instance.transform);   
    }

    public void Purchase()
    {
        // The card changes only when the action controller reports a successful unlock and the
        // item is purchasable.
        if (SceneInstance<ActionController>.Instance.UnlockCustomization(data))
        {
            if (data.Purchasable)
            {
                IsLock = false;
                IsPreviewing = false;
                // Re-running Selected with the toggle's current state makes an already-selected
                // card save itself as the category's choice now that it is unlocked.
                Selected(selectionToggle.isOn);
            }
        }
    }

    /// <summary>
    /// Sets the visual selected.
    /// </summary>
    /// <param name="isSelected">If set to <c>true</c> is selected.</param>
    public void SetVisualSelected(bool isSelected)
    {
        if (isSelected)
        {
            lockImage.SetStatus(ButtonStatus.Active);
            partFrame.SetStatus(ButtonStatus.Active);
        }
        else
        {
            // Without selection the look follows the lock state: Deactive while locked, Normal
            // once unlocked.
            lockImage.SetStatus(IsLock ? ButtonStatus.Deactive : ButtonStatus.Normal);
            partFrame.SetStatus(IsLock ? ButtonStatus.Deactive : ButtonStatus.Normal);
        }
        bgImage.SetUIActive(isSelected);
        selectedFrame.enabled = isSelected;
    }

    /// <summary>
    /// Selected the specified isOn.
    /// </summary>
    /// <param name="isOn">If set to <c>true</c> is on.</param>
    public void Selected(bool isOn)
    {
        if (IsInited)
        {
            if (isOn)
            {
                // The hero popup is told about every selected item, locked or not, together with
                // its lock flag.
                CustomizationHeroPopup.Instance.SetCustomization(data, IsLock);

                if (!IsLock)
                {
                    // The selection is saved per category as the item's Mark, then the menu
                    // refreshes its selected visuals.
                    GameSave.SetSelectedCustomization(data.Catergory, data.Mark);
                    RefreshVisualSelected();
                }
                else
                {
                    // Locked items are only previewed; nothing is saved.
                    IsPreviewing = true;
                }
            }
            else
            {
                IsPreviewing = false;
            }
        }
    }

    /// <summary>
    /// Refreshs the visual selected.
    /// </summary>
    public void RefreshVisualSelected()
    {
        // Delegates to the scene's CustomizationMenuController instance.
        SceneInstance<CustomizationMenuController>.Instance.RefreshVisualSelected();
    }
}
