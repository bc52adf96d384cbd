/*
 * Forwards game events to Facebook app-event logging: real-money purchases, premium currency
 * spending, achievement completions and every hundredth stage. Handlers are attached in OnEnable
 * and detached in OnDisable.
 */
using UnityEngine;
using CalviNor;

public class VellafenFBAppEventHandler : MonoBehaviour {

protected virtual void OnEnable()
{
    ActionController.OnStorePurchased += HandleOnStorePurchased;
    ActionController.OnPremiumCurrencyIncreased += HandleOnPremiumCurrencyIncreased;
    AchievementHandler.OnAchievementCompleted += HandleOnAchievementCompleted;
    ActionController.OnStageCompleted += HandleOnStageCompleted;
}

protected virtual void OnDisable()
{
    ActionController.OnStorePurchased -= HandleOnStorePurchased;
    ActionController.OnPremiumCurrencyIncreased -= HandleOnPremiumCurrencyIncreased;
    AchievementHandler.OnAchievementCompleted -= HandleOnAchievementCompleted;
    ActionController.OnStageCompleted -= HandleOnStageCompleted;
}

public void HandleOnStorePurchased(int id)
{
    // Purchases made with in-game currency are ignored.
    if (DataCenter.ShopItemDic[id].CurrencyType != ShopCurrency.Real) {
        return;
    }

    string productId = DataCenter.ShopItemDic[id].ProductId;
    double localPriceValue = 0;
    // A purchase is logged only when both the local price and the currency code are known for the
    // product. If either is missing, nothing is sent.
    if (!DataCenter.ProductLocalPriceValueList.TryGetValue(productId, out localPriceValue)) {
        return;
    }

    string localPriceCurrency = string.Empty;
    if (!DataCenter.ProductLocalPriceCurrencyList.TryGetValue(productId, out localPriceCurrency)) {
        return;
    }

    // The price is narrowed from double to float for the logging call.
    FBAppEventHandler.Instance.LogPurchaseEvent((float)localPriceValue, productId, localPriceCurrency);
}

public void HandleOnPremiumCurrencyIncreased(long amount)
{
    // Only decreases are logged as spending, and the amount is passed through still negative.
    if (amount < 0) {
        FBAppEventHandler.Instance.LogSpentCreditsEvent("Gem", amount);
    }
}

public void HandleOnAchievementCompleted(int id)
{
    FBAppEventHandler.Instance.LogUnlockedAchievementEvent("Achievement_" + id);
}

public void HandleOnStageCompleted(int stage)
{
    int stagePerLevel = 100;
    // Only multiples of 100 are logged. For example, stage 200 is logged with 200 and 100, while
    // stage 150 is skipped.
    if (stage % stagePerLevel == 0) {
        FBAppEventHandler.Instance.LogAchievedLevelEvent(stage, stagePerLevel);
    }
}

public void HandleOnTutorialCompleted()
{
}

}
