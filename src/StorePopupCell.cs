/*
 * One store entry: Set stores the package id and fills the icon, name and price, plus a promotion
 * tag when PluginWrapper has a bonus for the product id; OnClick buys the stored package.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePopupCell : MonoBehaviour
{
    [SerializeField]
    private Text name;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text price;

    [SerializeField]
    private GameObject extraTag;

    [SerializeField]
    private Text extraMessage;

    /// <summary>
    /// Stays -1 until Set runs, so a click before that is ignored.
    /// </summary>
    private int id = -1;

    public void Set(int id, Sprite icon, string name, string price, string productId)
    {
        this.id = id;
        this.icon.sprite = icon;
        // Resizes the icon to the sprite's own size.
        this.icon.SetNativeSize();
        this.name.text = name;
        this.price.text = price;
        StoreBonus storeBonus;
        if (PluginWrapper.Instance.IAPPromotion.TryGetValue(productId, out storeBonus))
        {
            extraTag.SetActive(true);
            extraMessage.text = storeBonus.Message;
        }
        else
        {
            extraTag.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (id != -1)
        {
            SceneInstance<ActionController>.Instance.PurchasePackage(id);
        }
    }
}
