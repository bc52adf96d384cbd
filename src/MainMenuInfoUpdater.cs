/*
 * Keeps the main menu's text for tap damage, hero damage, total damage, gem count and key count in
 * step with DataCenter. While enabled, it listens to DPS and currency events and refreshes every
 * value at once. Each handler ignores its event argument and rereads the current totals. Awake
 * registers this object as the scene instance.
 */
using UnityEngine;
using UnityEngine.UI;

using CalviNor;

public class MainMenuInfoUpdater : SceneInstance<MainMenuInfoUpdater> {
    [SerializeField]
    private Text tapDamage;
    [SerializeField]
    private Text heroDamage;
    [SerializeField]
    private Text currentDamage;

    [SerializeField]
    private Text gemCount;

    [SerializeField]
    private Text keyCount;


    private void Awake() {
        instance = this;
    }

    private void OnEnable() {
        DataCenter.OnTotalDPSUpdated += OnTotalDPSUpdated;
        ActionController.OnPremiumCurrencyIncreased += UpdateGemCount;
        ActionController.OnRelicsIncreased += UpdateKeyCount;
        // Refreshing right after subscribing covers any changes made while the object was
        // disabled, when no events were being received.
        UpdateInfo();
        UpdateGemCount(0);
        UpdateKeyCount(0);
    }

    private void OnDisable() {
        DataCenter.OnTotalDPSUpdated -= OnTotalDPSUpdated;
        ActionController.OnPremiumCurrencyIncreased -= UpdateGemCount;
        ActionController.OnRelicsIncreased -= UpdateKeyCount;
    }

    /// <summary>
    /// The DPS value passed in is not used; all three damage figures are read fresh from
    /// DataCenter.
    /// </summary>
    private void OnTotalDPSUpdated(double data) {
        UpdateInfo();
    }

    private void UpdateInfo() {
        currentDamage.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.CurrentTotalDPS);
        tapDamage.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.GetTapDamage());
        heroDamage.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.CurrentHeroDamage);
    }

    /// <summary>
    /// The argument is ignored and the total is shown instead, so the text matches DataCenter
    /// regardless of what the event carried.
    /// </summary>
    private void UpdateGemCount(long i) {
        gemCount.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.PremiumCurrency);

    }

    private void UpdateKeyCount(long i) {
        keyCount.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.Relics);
    }

    /// <summary>
    /// Refreshes both currency labels without waiting for an event; it gives the same result as
    /// calling UpdateGemCount and UpdateKeyCount.
    /// </summary>
    public void UpdateCurrency() {
        gemCount.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.PremiumCurrency);
        keyCount.text = SystemExtensions.ToDecimalDisplay(DataCenter.Instance.Relics);
    }
}
