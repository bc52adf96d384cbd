/*
 * Lists consumable in-app products in the store cells. It walks IAPDic by index from 0 and fills
 * the cells in order until it runs out of products or cells, and non-consumables are skipped
 * without using a cell. The gem count is shown on init and refreshed on OnPremiumCurrencyIncreased
 * while the popup is enabled.
 */
using CalviNor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StorePopup : SimplePopup
{
    [SerializeField]
    private StorePopupCell[] cells;

    [SerializeField]
    protected TextMeshProUGUI premiumCurrency;

    private void OnEnable()
    {
        ActionController.OnPremiumCurrencyIncreased += UpdateGemCount;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ActionController.OnPremiumCurrencyIncreased -= UpdateGemCount;
    }

    protected override void InitPopup()
    {
        base.InitPopup();
        premiumCurrency.text = DataCenter.Instance.PremiumCurrency.ToDecimalDisplay();
        // i walks keys 0 up to Count minus 1, and cellIndex advances only for consumables; with
        // items 0, 1 and 2 where item 1 is not consumable, cell 0 gets item 0 and cell 1 gets item
        // 2.
        for (int i = 0, cellIndex = 0; i < DataCenter.IAPDic.Count && cellIndex < cells.Length; i++)
        {
            ShopItemData data = DataCenter.IAPDic[i];
            if (data.IsConsumable)
            {
                string iapString;
                // The localized store price is preferred, with DisplayPrice as the fallback.
                if (DataCenter.ProductLocalPriceList.ContainsKey(data.ProductId))
                {
                    iapString = DataCenter.ProductLocalPriceList[data.ProductId];
                }
                else
                {
                    iapString = data.DisplayPrice;
                }
                cells[cellIndex].Set(data.Id, ShopTableView.Sprites.GetSpriteByName(data.IconName), string.Format(Localization.Get(data.Description), data.Value), iapString, data.ProductId);
                cellIndex++;
            }
        }
    }

    private void UpdateGemCount(long i)
    {
        premiumCurrency.text = DataCenter.Instance.PremiumCurrency.ToDecimalDisplay();
    }
}
