/*
 * Keeps the artifact spin panel in step with game events: whether the spin button looks active,
 * the price of the next artifact, and the all-damage bonus line. OnEnable refreshes both displays
 * and then subscribes to relic, artifact purchase, sale and upgrade events and to localization
 * updates. OnDisable removes exactly the same handlers, so any handler added to one method must be
 * added to the other. UpdatePurchaseButton caches the result of its check in isSpinActive, and
 * PurchaseArtifact reads that flag before it queues the spin popup.
 */
using UnityEngine;
using System.Collections;
using CalviNor;

public class ArtifactHandler : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Text nextArtifactPrice;

    [SerializeField]
    private UnityEngine.UI.Button purchaseButton;

    [SerializeField]
    private ImageSetter spinButtonImage;

    [SerializeField]
    private UnityEngine.UI.Text damageDisplay;

    [SerializeField]
    private TextSetter spinButtonText;

    private bool isSpinActive;

    private void OnEnable()
    {
        // Both displays are refreshed before subscribing because events raised while the panel was
        // disabled were never received.
        UpdatePurchaseButton();
        UpdateDamage();

        ActionController.OnRelicsIncreased += OnRelicsIncreased;
        ActionController.OnArtifactPurchased += OnArtifactPurchased;
        ActionController.OnArtifactSold += OnArtifactSold;
        ActionController.OnArtifactUpgraded += OnArtifactUpgraded;
        Localization.LocalizeUpdate += UpdateDamage;
    }

    private void OnDisable()
    {
        ActionController.OnRelicsIncreased -= OnRelicsIncreased;
        ActionController.OnArtifactPurchased -= OnArtifactPurchased;
        ActionController.OnArtifactSold -= OnArtifactSold;
        ActionController.OnArtifactUpgraded -= OnArtifactUpgraded;
        Localization.LocalizeUpdate -= UpdateDamage;
    }

    /// <summary>
    /// An upgrade changes the damage bonus but neither the price nor the owned count, so the button
    /// is left alone.
    /// </summary>
    private void OnArtifactUpgraded(int n)
    {
        UpdateDamage();
    }

    private void OnArtifactSold(int n)
    {
        UpdatePurchaseButton();
        UpdateDamage();
    }

    private void OnArtifactPurchased(int n)
    {
        UpdatePurchaseButton();
        UpdateDamage();
    }

    /// <summary>
    /// Relic changes only affect whether the next artifact is affordable, so the damage text is not
    /// rebuilt here.
    /// </summary>
    private void OnRelicsIncreased(long n)
    {
        UpdatePurchaseButton();
    }

    private void UpdatePurchaseButton()
    {
        long cost;
        // Spin is active only when the price check passes and some artifact is still unowned. For
        // example, 12 owned out of 12 defined keeps it inactive however many relics there are. The
        // out cost is written by the price check and is shown even when spin is inactive.
        this.isSpinActive = DataCenter.Instance.CheckArtifactPrice(out cost) && DataCenter.Instance.ArtifactsList.Count < DataCenter.ArtifactDataDic.Count;
        this.spinButtonImage.SetUIActive(this.isSpinActive);
        this.spinButtonText.SetUIActive(this.isSpinActive);
        nextArtifactPrice.text = cost.ToDecimalDisplay();
    }

    private void UpdateDamage()
    {
        this.damageDisplay.text = Localization.Get("txt_plus_all_damage") + " " + DataCenter.Instance.ArtifactEffect.AllDamageModifier.ToPercentage();
    }

    public void PurchaseArtifact()
    {
        // The button itself stays clickable, so this cached flag from the last refresh is what
        // blocks a spin the player cannot take.
        if(this.isSpinActive)
        {
            System.Collections.Hashtable setting = new System.Collections.Hashtable();
            setting[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.SpinPopup);

            PopupManager.Instance.AddPopupToQueueAndShow(setting, SpinResultHandler.Instance.SpinAnimationContainer);
        }
    }

    public void ShwoArtifactList()
    {
        System.Collections.Hashtable setting = new System.Collections.Hashtable();
        setting[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.ArtifactListPopup);
        // Each localized format string takes one count, and the two lines are joined by a newline,
        // giving totals such as 30 defined and 12 collected.
        setting["info"] = string.Format(Localization.Get("txt_total_artifacts"), DataCenter.ArtifactDataDic.Count) + "\n" + string.Format(Localization.Get("txt_artifacts_collected"), DataCenter.Instance.ArtifactsList.Count);

        PopupManager.Instance.AddPopupToQueueAndShow(setting);
    }
}
