/*
 * Popup that shows the player's premium currency count above the achievement list, keeping it
 * current through the currency event while enabled. It publishes a static instance and the gem
 * counter's position for the cells to use.
 */
using CalviNor;
using CalviNor.Element;
using CalviNor.UIAnimation;
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenu : SimplePopup
{
    [SerializeField]
    private Text gemCount;

    [SerializeField]
    private Transform gemObject;

    [SerializeField]
    private ScrollRect scrollRect;

    public static AchievementMenu Instance;

    public static Vector3 GemPosition
    {
        get;
        set;
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        UpdateInfo();
        ActionController.OnPremiumCurrencyIncreased += OnPremiumCurrencyIncreased;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ActionController.OnPremiumCurrencyIncreased -= OnPremiumCurrencyIncreased;
    }

    private void OnPremiumCurrencyIncreased(long n)
    {
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        gemCount.text = DataCenter.Instance.PremiumCurrency.ToDecimalDisplay();
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
        // Stored once the popup has shown, so cells aim their gem effect at the counter's spot on
        // screen; being static, it keeps the last value after closing.
        GemPosition = gemObject.position;
        scrollRect.enabled = true;
    }

    public override void Close()
    {
        base.Close();
        scrollRect.enabled = false;
    }
}
