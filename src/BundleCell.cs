/*
 * Shows one shop bundle, chosen by the serialized bundleId: gem, medal and potion amounts, a
 * price, and a purchase button that locks once the bundle is saved as bought. Start and both table
 * refresh hooks go through UpdatePrice, which also loads the ShopItemData that OnButtonClick
 * needs. While enabled, every bundle cell listens for "BundlePurchaseSuccess". Each one records
 * the purchase for the id it receives, but only the cell whose bundleId matches locks its button.
 */
using CalviNor;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BundleCell : GameTableViewCell
{
    [SerializeField]
    private int bundleId;

    [SerializeField]
    private TextMeshProUGUI amountPremium;

    [SerializeField]
    private TextMeshProUGUI amountBonus1;

    [SerializeField]
    private TextMeshProUGUI amountBonus2;

    [SerializeField]
    private Text price;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Sprite lockButtonImage;

    [SerializeField]
    private TextMeshProUGUI buttonText;

    private ShopItemData data;

    public string customReuseId = string.Empty;

    private void OnEnable()
    {
        // Each listener is paired with a removal in OnDisable, so a disabled or pooled cell stops
        // reacting to purchases.
        EventManager.StartListening("BundlePurchaseSuccess", OnPurchaseSuccess);
    }

    private void OnDisable()
    {
        EventManager.StopListening("BundlePurchaseSuccess", OnPurchaseSuccess);
    }

    public override void UpdateInformations()
    {
        this.UpdatePrice();
    }

    public override void UpdateProgressiveInformations()
    {
        this.UpdatePrice();
    }

    public void Start()
    {
        // The locked button state is restored from the save on start, because a purchase event
        // from an earlier session never reaches this cell.
        if (GameSave.GetEaster2017BundlePurchased(bundleId))
        {
            Debug.Log("GameSave Purchased: " + bundleId);
            DeactivateBundleButton(bundleId);
        }

        UpdatePrice();
    }

    /// <summary>
    /// The store-localized price is used when ProductLocalPriceList has this product; otherwise the
    /// DisplayPrice from the shop data is shown.
    /// </summary>
    private void GetPrice()
    {
        if (DataCenter.ProductLocalPriceList.ContainsKey(data.ProductId))
        {
            this.price.text = DataCenter.ProductLocalPriceList[data.ProductId];
        }
        else
        {
            this.price.text = data.DisplayPrice;
        }
    }

    public virtual void OnButtonClick()
    {
        // data is set only once UpdatePrice has found bundleId in ShopItemDic.
        SceneInstance<ActionController>.Instance.PurchasePackage(this.data.Id);
    }

    private void OnPurchaseSuccess(object id)
    {
        // The payload is cast to int. Every listening cell writes the same save flag, and
        // DeactivateBundleButton then changes only the matching cell.
        GameSave.SetEaster2017BundlePurchased((int)id, true);
        DeactivateBundleButton((int)id);
    }
    private void DeactivateBundleButton(int id)
    {
        if (bundleId == id)
        {
            button.image.sprite = lockButtonImage;
            button.interactable = false;
            // This takes the first TextMeshProUGUI found under the button.
            button.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = Localization.Get("txt_purchased");
        }
    }

    public override string reuseIdentifier
    {
        get
        {
            // Appending customReuseId keeps differently configured bundle cells from being pooled
            // together, for example "BundleCell" plus "Gold" gives "BundleCellGold".
            return this.GetType().Name + this.customReuseId;
        }
    }

    private void UpdatePrice()
    {
        // If bundleId is missing from ShopItemDic, nothing is updated and data keeps its previous
        // value.
        if (DataCenter.ShopItemDic.ContainsKey(bundleId))
        {
            data = DataCenter.ShopItemDic[bundleId];

            amountPremium.text = string.Format(Localization.Get("txt_num_gems"), data.Value.ToString());
            amountBonus1.text = "+ " + string.Format(Localization.Get("txt_num_medals"), data.ExtraValue.ToString());
            amountBonus2.text = string.Format(Localization.Get("txt_num_potions"), data.ExtraValue2.ToString());

            GetPrice();

            // Only the label is set here; the lock sprite and the disabled state are applied by
            // DeactivateBundleButton.
            if (GameSave.GetEaster2017BundlePurchased(bundleId))
            {
                buttonText.text = Localization.Get("txt_purchased");
            }
            else
            {
                buttonText.text = Localization.Get("txt_shop_item_purchase");
            }
        }
    }
}
