/*
 * Shop cell for in-app purchase items that adds a promotion badge. After the base refresh, it
 * looks up the item's product id in the plugin's promotion table; a match shows the badge with its
 * message, and no match hides it. GetData maps an IAP index to its shop item through the item id.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;


public class IAPCell : ShopCell
{
    [SerializeField]
    GameObject extraTag;

    [SerializeField]
    Text extraMessage;

    #region override methods

    public override void UpdateInformations()
    {
        base.UpdateInformations();

		StoreBonus promo;
		if(PluginWrapper.Instance.IAPPromotion.TryGetValue(data.ProductId, out promo))
        {
            extraTag.SetActive(true);
            extraMessage.text = promo.Message;
        }
		else
        {
            extraTag.SetActive(false);
        }
    }
    #endregion

	protected override ShopItemData GetData(int index)
	{
		return DataCenter.ShopItemDic[DataCenter.IAPDic[index].Id];
	}
}
