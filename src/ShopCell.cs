/*
 * Displays one shop item row and handles its purchase. UpdateInformations maps the row to a
 * ShopItemData, fills in the name, description, price and currency unit, and subscribes to the
 * game events that change this item's text. UpdateProgressiveInformations recomputes whether the
 * buy button is enabled from the price check, the purchase record and item-specific rules. Event
 * handlers rewrite single fields or run both passes again. OnDisable removes every subscription
 * and clears the matching isAdded flags, so the next UpdateInformations subscribes again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class ShopCell : GameTableViewCell
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text name;

    [SerializeField]
    private Text description;

    [SerializeField]
    protected Text price;

    [SerializeField]
    private Button levelupButton;

    [SerializeField]
    private Text buttonDescription;

    [SerializeField]
    private StatusSetter[] buttonStyleSetter;

    [SerializeField]
    private UnitImage unit;

    [SerializeField]
    private GameObject videoIcon;

    /// <summary>
    /// Gates the single-monster kill item: cleared when a monster is killed and set again when the
    /// next monster is ready to fight.
    /// </summary>
    protected bool allowKO = true;

    /// <summary>
    /// id and data are set by UpdateInformations, and the progressive pass and the click handler
    /// read them.
    /// </summary>
    protected int id;
    protected bool isUpgradable;
    protected ShopItemData data;

    protected bool isPurchased;
    protected bool isEnoughGem;

    /// <summary>
    /// UpdateInformations runs many times, so these flags keep each event from being subscribed
    /// more than once. OnDisable clears them.
    /// </summary>
    protected bool isAddedStageListener;
    protected bool isAddedHeroListener;
    protected bool isAddedTimeListener;
    protected bool isAddedGuardianShieldTimerListener;
    protected bool isAddedMonsterListener;

    /// <summary>
    /// return right data for default, or add 2 for active bundle index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    protected virtual ShopItemData GetData(int index)
    {
        // With bundles active, table rows 0 and 1 are bundle cells, so row 2 maps to effect entry
        // 0. For example, row 5 reads entry 3.
        if (PluginWrapper.Instance.ActiveBundles)
        {
            return DataCenter.ShopItemDic[DataCenter.EffectItemDic[index - 2].Id];
        }
        else
        {
            return DataCenter.ShopItemDic[DataCenter.EffectItemDic[index].Id];
        }
    }

    /// <summary>
    /// Update information
    /// </summary>
    public override void UpdateInformations()
    {
        data = GetData(this.RowNumber);
        id = data.Id;

        name.text = Localization.Get(data.Name);

        if (id == (int)IAPList.KillHeroGold || id == (int)IAPList.KillHeroGoldAndGem)
        {
            // Shows the current stage's total monster gold multiplied by the item's Value, and
            // OnStageCompleted refreshes it.
            description.text = string.Format(Localization.Get(data.Description), (DataCenter.Instance.CurrentStage.TotalStageMonsterGold * data.Value).ToDecimalDisplay());

            if (!isAddedStageListener)
            {
                ActionController.OnStageCompleted += OnStageCompleted;
                isAddedStageListener = true;
            }
        }
        else if (id == (int)IAPList.PrestigePointBonus)
        {
            long bonus = DataCenter.Instance.GetPrestigeBonus(false);
            description.text = string.Format(Localization.Get(data.Description), bonus.ToDecimalDisplay());

            // The prestige bonus changes on stage completion and on hero death, so both events
            // update the text.
            if (!isAddedStageListener)
            {
                ActionController.OnStageCompleted += OnStageCompleted;
                ActionController.OnHeroDead += OnHeroDead;
                isAddedStageListener = true;
                isAddedHeroListener = true;
            }
        }
        else
        {
            switch (data.FillVariable)
            {
                case 2: description.text = string.Format(Localization.Get(data.Description), data.Value, data.ExtraValue); break;
                case 1: description.text = string.Format(Localization.Get(data.Description), data.Value); break;
                default: description.text = Localization.Get(data.Description); break;
            }
        }

        if (id == (int)IAPList.KillSingleMonsterBoosterItem && !isAddedMonsterListener)
        {
            ActionController.OnMonsterReadyForFight += OnMonsterReady;
            ActionController.OnMonsterBeKilled += OnMonsterBeKilled;
            isAddedMonsterListener = true;
        }

        // Only non-consumables count as purchased. Consumables stay buyable however many times
        // they are bought.
        isPurchased = GameSave.GetPurchaseRecord(data.Id) > 0 && !data.IsConsumable;

        if (data.CurrencyType == ShopCurrency.Video)
        {
            buttonDescription.text = ""
                                   + Localization.Get("txt_watch")
                ;
        }
        else
        {
            buttonDescription.text = Localization.Get(isPurchased ? "txt_purchased" : "txt_shop_item_purchase");
        }

        // While the guardian shield is active the item counts as purchased, and its price text
        // becomes the countdown from OnGuardianShieldCounting.
        if (data.Id == (int)IAPList.GuardianShield && GameSave.IsGuardianShield)
        {
            isPurchased = true;

            if (!isAddedGuardianShieldTimerListener)
            {
                ActiveEffectController.Instance.GuardianShieldTimer.OnCounting += OnGuardianShieldCounting;
                ActiveEffectController.Instance.GuardianShieldTimer.OnTimeIsUp += OnGuardianShieldEnd;
                isAddedGuardianShieldTimerListener = true;
            }
        }
        else
        {
            if( videoIcon != null ) {
                videoIcon.SetActive( false );
            }

            // A nonzero Price means in-game currency: CurrencyType 0 is gold, and anything else is
            // shown as gems.
            if (data.Price != 0)
            {
                price.text = DataCenter.Instance.GetStorePrice(id).ToDecimalDisplay();
                unit.SetUnit(data.CurrencyType == 0 ? Currency.Gold : Currency.Gem);

                // Price -1 marks a price that changes over time. TimeLowUpdateEvent rewrites it
                // and forces the unit to gems.
                if (data.Price == -1 && !isAddedTimeListener)
                {
                    InGameTimer.TimeLowUpdateEvent += TimeLowUpdateEvent;
                    isAddedTimeListener = true;
                }
            }
            else
            {
                // A zero Price is paid through the store. A local price is preferred, and
                // DisplayPrice is the fallback.
                unit.SetUnit( Currency.NA );
                if (DataCenter.ProductLocalPriceList.ContainsKey(data.ProductId))
                {
                    price.text = DataCenter.ProductLocalPriceList[data.ProductId];
                }
                else
                {
                    // if free.
                    if( data.DisplayPrice.Equals( "Free" ) ) {
                        price.text = Localization.Get( "txt_free" );
                        if( videoIcon != null ) {
                            videoIcon.SetActive( true );
                        }
                    }
                    else {
                        price.text = data.DisplayPrice;
                    }
                }
            }
        }
        icon.sprite = ShopTableView.Sprites.GetSpriteByName(data.IconName);
    }

    private void OnMonsterBeKilled(EnemyType type)
    {
        allowKO = false;
        UpdateProgressiveInformations();
    }

    private void OnMonsterReady()
    {
        allowKO = true;
        UpdateProgressiveInformations();
    }

    private void TimeLowUpdateEvent()
    {
        price.text = DataCenter.Instance.GetStorePrice(id).ToDecimalDisplay();
        unit.SetUnit(Currency.Gem);
    }

    private void OnHeroDead(int n)
    {
        // The hero count is ignored; the same description refresh as on stage completion is
        // reused.
        OnStageCompleted(0);
    }

    private void OnStageCompleted(int n)
    {
        if (id == (int)IAPList.KillHeroGold || id == (int)IAPList.KillHeroGoldAndGem)
        {
            description.text = string.Format(Localization.Get(data.Description), (DataCenter.Instance.CurrentStage.TotalStageMonsterGold * data.Value).ToDecimalDisplay());
        }
        else if (id == (int)IAPList.PrestigePointBonus)
        {
            long bonus = DataCenter.Instance.GetPrestigeBonus(false);
            description.text = string.Format(Localization.Get(data.Description), bonus.ToDecimalDisplay());
        }
    }

    private void OnGuardianShieldCounting(float remain, float total)
    {
        price.text = remain.ToTimeFormat();
    }

    private void OnGuardianShieldEnd(int timeId)
    {
        // When the shield ends, both passes run again, so the countdown is replaced by the normal
        // price and the button state is recomputed.
        UpdateInformations();
        UpdateProgressiveInformations();
    }

    private void OnDisable()
    {
        if (isAddedStageListener)
        {
            ActionController.OnStageCompleted -= OnStageCompleted;
            isAddedStageListener = false;
        }
        if (isAddedHeroListener)
        {
            ActionController.OnHeroDead -= OnHeroDead;
            isAddedHeroListener = false;
        }
        if (isAddedTimeListener)
        {
            InGameTimer.TimeLowUpdateEvent -= TimeLowUpdateEvent;
            isAddedTimeListener = false;
        }
        if (isAddedGuardianShieldTimerListener)
        {
            ActiveEffectController.Instance.GuardianShieldTimer.OnCounting -= OnGuardianShieldCounting;
            ActiveEffectController.Instance.GuardianShieldTimer.OnTimeIsUp -= OnGuardianShieldEnd;
            isAddedGuardianShieldTimerListener = false;
        }
        if (isAddedMonsterListener)
        {
            ActionController.OnMonsterReadyForFight -= OnMonsterReady;
            ActionController.OnMonsterBeKilled -= OnMonsterBeKilled;
            isAddedMonsterListener = false;
            // allowKO is reset so a re-enabled cell does not start with the button blocked.
            allowKO = true;
        }
    }

    /// <summary>
    /// Update dynamic information
    /// </summary>
    public override void UpdateProgressiveInformations()
    {
        int uptoAmount;
        // uptoAmount is filled by the price check. A positive amount makes a currency-priced item
        // buyable, as the next statement shows.
        isEnoughGem = DataCenter.Instance.CheckShopItemPrice(id, out uptoAmount);

        // Beyond not being purchased, an item is buyable when some amount can be bought, when it
        // is paid with real money, or when it is a video item and a video is available.
        isUpgradable = !isPurchased 
            && (uptoAmount > 0 || data.CurrencyType == ShopCurrency.Real || (data.CurrencyType == ShopCurrency.Video && PluginWrapper.Instance.CheckVideoAvailability()));

        if (id == (int)IAPList.KillMultipleMonsterBoosterItem)
        {
            // The multi-monster kill item needs more than one enemy in the current wave.
            isUpgradable = isUpgradable && DataCenter.Instance.EnemyCountInWave > 1;
        }
        else if (id == (int)IAPList.KillSingleMonsterBoosterItem)
        {
            isUpgradable = isUpgradable && allowKO;
        }
        // The button styles follow buyability only. Gem shortage is handled in OnButtonClick.
        SystemExtensions.SetUIActive(buttonStyleSetter, isUpgradable);
    }

    /// <summary>
    /// On Buy button pressed
    /// </summary>
    public virtual void OnButtonClick()
    {
        // A purchase is tried only when the item is buyable and affordable. After a successful
        // PurchasePackage, the icon glows and both passes refresh the purchase state and button.
        if (isUpgradable && isEnoughGem)
        {
            if (ActionController.Instance.PurchasePackage(id))
            {
                if (id == 1)
                {
                    allowKO = false;
                }
                icon.transform.SetGlowFrame();
                
                UpdateInformations();

                UpdateProgressiveInformations();
            }
        }
        else if (isUpgradable && !isEnoughGem)
        {
            // Gem 이 부족하면 상점 보내주기
            PopupManager.Instance.ShowGemShopPopup();
        }
    }
}
