/*
 * Gates Facebook SDK startup and event logging on the age check held by PluginWrapper. Start
 * initializes at once when the age is already valid; otherwise it subscribes OnAgeSet so that a
 * later valid age triggers Initialize. Initialize runs its body at most once per instance, calling
 * FB.ActivateApp either directly or from the FB.Init callback, and resuming from pause activates
 * the app again. The public Log methods build parameter dictionaries and route them through
 * LogPurchase or LogAppEvent, which drop the event unless the age is valid and the SDK is
 * initialized.
 */
using System.Collections.Generic;
using CalviNor;
using Facebook.Unity;

public class FBAppEventHandler : Singleton<FBAppEventHandler> {
    //Since FB.IsInitialized is always false at the first time when we should activate app, we need the initialized flag to ensure ActivateApp()
    private bool initialized = false;

    protected virtual void Start() {
        if (!PluginWrapper.Instance.IsValidAge) {
            PluginWrapper.OnAgeSet += OnAgeSet;
            return;
        }
        Initialize();
    }

    protected void OnApplicationPause(bool pauseStatus) {
        if (!ShouldLogEvent()) {
            return;
        }
        // False means the app is returning to the foreground, which is when the app is activated
        // again.
        if (!pauseStatus) {
            if (FB.IsInitialized) {
                FB.ActivateApp();
            }
            else {
                FB.Init(delegate () {
                    FB.ActivateApp();
                });
            }
        }
    }

    public void OnAgeSet(bool isValidAge) {
        if (isValidAge) {
            Initialize();
        }
    }

    protected void Initialize() {
        if (initialized) {
            return;
        }
        // The flag is set before FB.Init finishes, so a second call from Start or OnAgeSet while
        // init is still pending returns early instead of starting another init.
        initialized = true;
        if (FB.IsInitialized) {
            FB.ActivateApp();
        }
        else {
            FB.Init(delegate () {
                FB.ActivateApp();
            });
        }
    }

    protected bool ShouldLogEvent() {
        // Events logged before initialization completes are discarded, not queued.
        return PluginWrapper.Instance.IsValidAge && FB.IsInitialized;
    }

    protected void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) {
        if (!ShouldLogEvent()) {
            return;
        }
        FB.LogPurchase(logPurchase, currency, parameters);
    }

    protected void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
        if (!ShouldLogEvent()) {
            return;
        }
        FB.LogAppEvent(logEvent, valueToSum, parameters);
    }

    public virtual void LogPurchaseEvent(float price, string skuName, string currency = null) {
        Dictionary<string, object> param = new Dictionary<string, object>();
        // The SKU name is stored under a custom key and also under the content type and content ID
        // keys.
        param["packageSkuName"] = skuName;
        param[AppEventParameterName.ContentType] = skuName;
        param[AppEventParameterName.ContentID] = skuName;
        param[AppEventParameterName.Currency] = currency;
        LogPurchase(price, currency, param);
    }

    public virtual void LogSpentCreditsEvent(string creditsType, double totalValue) {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param[AppEventParameterName.ContentID] = creditsType;
        param[AppEventParameterName.ContentType] = creditsType;
        LogAppEvent(AppEventName.SpentCredits, (float)totalValue, param);
    }

    /// <summary>
    /// With the default valueToSum of 1, each call adds one to the event's summed value.
    /// </summary>
    public virtual void LogAchievedLevelEvent(int levelReached, int valueToSum = 1) {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param[AppEventParameterName.Level] = levelReached;
        LogAppEvent(AppEventName.AchievedLevel, valueToSum, param);
    }

    public virtual void LogUnlockedAchievementEvent(string achievementID) {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param[AppEventParameterName.ContentID] = achievementID;
        param[AppEventParameterName.Description] = achievementID;
        LogAppEvent(AppEventName.UnlockedAchievement, null, param);
    }

    public virtual void LogCompletedTutorialEvent() {
        Dictionary<string, object> param = new Dictionary<string, object>();
        bool isSuccess = true;
        int success = isSuccess ? 1 : 0;  // Back End only accepting 0 or 1 for bool value
        param[AppEventParameterName.Success] = success;
        LogAppEvent(AppEventName.CompletedTutorial, null, param);
    }
}
