/*
 * Connects the game to the Evsarix SDK and related services through one persistent MonoBehaviour,
 * reached through the static Instance. Start registers SDK callbacks for purchases, gifted
 * bundles, restores, remote cargo, push and geo IP, but only outside the editor. Those callbacks
 * write their results into DataCenter, GameSave, GameSetting and ActionController. Overlay
 * takeovers such as videos, news, support and store pages share the isTakeoverEnd flag: a show
 * call clears it, pauses sound and opens a loading popup that polls IsTakeoverEnd, and
 * onEndTakeoverRequest or the purchase callback sets it back. Rating prompts are chained popups
 * driven by GameSave.RatingStatus, and the COPPA age rating is chosen by checking the geo IP
 * country against a list that cargo supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CalviNor;
using Evsarix;
using Evsarix.Virtualgood;
using Evsarix.Virtualitem;
using Evsarix.Messaging;
using Evsarix.Takeover;
using Evsarix.Appevent;
using Evsarix.Pushnotification;
using Evsarix.Analytics;
using SimpleJSON;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.UI;
using CargoData = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;
using OtherData = System.Collections.Generic.Dictionary<string, string>;
using UnityEngine.CrashLog;

/// <summary>
/// Start registers this object with Callbacks.add(this), so the ITakeoverCallback methods below
/// receive lifecycle events for every takeover that an AppEvents report opens, not only the ones
/// this class starts.
/// </summary>
public class PluginWrapper : MonoBehaviour, ICallback, ITakeoverCallback
{
	/// <summary>
	/// SetAgePolicyByCOPPA raises this so listeners learn whether the player passed the age check.
	/// It is null when nobody has subscribed, which is why the caller checks it before invoking.
	/// </summary>
	public delegate void SetAgeCallback(bool isValidAge);
	public static event SetAgeCallback OnAgeSet;

    public delegate void videoCallback(bool success);

    /// <summary>
    /// App event name reported to show a reward video. The takeover callbacks compare getEvent()
    /// against it to tell the video overlay apart from all others.
    /// </summary>
    public const string VideoOffer = "videoOffer";
    public const string UnityUPID = "YOUR_UNITY_PROJECT_ID";
    private const string oneSignalAppKey = "YOUR_ONESIGNAL_APP_ID";
    private const string appleTOS = "http://policy.example/terms-of-use-for-apple-platforms/";
    private const string nonAppleTOS = "http://policy.example/terms-of-use-for-non-apple-platforms/";

    /// <summary>
    /// Assigned in Awake, so other scripts must not read it before this component has woken. A
    /// second PluginWrapper would overwrite it.
    /// </summary>
    public static PluginWrapper Instance;
    public bool IsValidAge;
    /// <summary>
    /// Remote toggle that changes only when a cargo update carries EnablePowerCore. It stays false
    /// until then.
    /// </summary>
    public bool EnablePowerCore;
    public static videoCallback rewardVideoCAllback;
    /// <summary>
    /// Reward waiting on a video. ShowVideoAd and onDismissTakeover read its FlurryType and
    /// Description without a null check, so it must be set before a video is shown.
    /// </summary>
    public static VideoReward CachedVideoReward;
    /// <summary>
    /// Null until the first successful lookup in RequestProductDetail. PurchaseProduct and
    /// CheckIsIAPAvailable treat null as "store not ready".
    /// </summary>
    private List<VirtualGood> virtualGoodsList;
    /// <summary>
    /// Keyed by a customization's SaveCode as a string. Cargo replaces the whole table, so a key
    /// dropped from the latest cargo falls back to the rule in CheckCustomizationAvailability.
    /// </summary>
    public Dictionary<string, bool> LimitedTimeCustomization = new Dictionary<string, bool>();
    /// <summary>
    /// Keyed by store ProductId. When cargo has promotions enabled, the table is rebuilt, and it
    /// holds only products that have both a real id and a mapping.
    /// </summary>
    public Dictionary<string, StoreBonus> IAPPromotion = new Dictionary<string, StoreBonus>();
    /// <summary>
    /// Stops CheckStageForRate from queueing a second rating prompt in one session. Only RateLater
    /// clears it.
    /// </summary>
    private bool isRating;
	private int heroId;
    private bool enableEasterFeature;
    private bool activeBundles;
    /// <summary>
    /// Each successful restore callback clears this and refills it with the localized names of the
    /// items that call actually restored. It is exposed for the restore info popup.
    /// </summary>
    private List<string> restoreItemListName = new List<string>();
    private List<int> restoreItemListId = new List<int>();
    private int evsarixRestoreCount;

    /// <summary>
    /// Language-to-event-name tables from remote cargo. They stay null until cargo arrives, and
    /// every lookup falls back to a default when the table or the language is missing.
    /// </summary>
    Dictionary<string, string> tutorialTable;
    Dictionary<string, string> newsTable;
	Dictionary<string, string> eventNewsTable;
	Dictionary<string, string> updateNewsTable;

    /// <summary>
    /// True when no overlay or purchase is pending. Show methods set it false, and loading popups
    /// poll IsTakeoverEnd until onEndTakeoverRequest or the purchase callback sets it true.
    /// Starting true means an early poll does not wait.
    /// </summary>
    private bool isTakeoverEnd = true;
    
    /// <summary>
    /// Event names reported when cargo has no tutorial or news entry for the current language.
    /// </summary>
    private string defaultTutorial = "Tutorial_Eng";
    private string defaultNews = "News_Eng";

    /// <summary>
    /// Stays -1 until a cargo update carries NewsVersion.
    /// </summary>
    private int newsVersionNum = -1;

	/// <summary>
	/// Default links that SetNewsLinks replaces per language once cargo supplies the EventNews and
	/// UpdateNews tables.
	/// </summary>
	private string eventNewsLink = "http://images.example/update-en/";
	private string updateNewsLink = "http://images.example/news-en/";

    /// <summary>
    /// Replaced by the cargo's EventEndDate, which is also saved as GameSave.EasterEventEndDate.
    /// </summary>
    private string eventEndDate = "2017-03-14";

    public static event MethodVoid OnEventDateReceived;
    public int HeroId
    {
		get
		{
			return heroId;
		}

		set
		{
			heroId = value;
		}
    }
    public bool ActiveBundles => activeBundles;

    public bool IsTakeoverEnd => isTakeoverEnd;

	public List<string> RestoreItemListName { get{ return restoreItemListName; } }
    public List<int> RestoreItemListId { get{ return restoreItemListId; } }
    public string EventEndDate => eventEndDate;

	public string EventNewsLink => eventNewsLink;

	public string UpdateNewsLink => updateNewsLink;

	public int NewsVersionNum => newsVersionNum;

	/// <summary>
	/// Instance is assigned here, before any Start runs, so other components can use it from their
	/// own Start.
	/// </summary>
	void Awake()
    {
        Instance = this;

        // Keeps this object, and the SDK callbacks registered on it, alive across scene loads.
        DontDestroyOnLoad(this);
        
        // Crash reporting starts only in device builds. The version label has the form
        // version(build)(platform), built from CurrentBundleVersion and Application.platform.
        if (!Application.isEditor) {
            CrashReporting.Init(UnityUPID, string.Format($"{CurrentBundleVersion.version}({CurrentBundleVersion.buildNumber})({Application.platform.ToString()})"), string.Empty);
        }
    }

    /// <summary>
    /// Raised at the end of each cargo change, after every setting in it has been applied, so
    /// listeners read the updated values.
    /// </summary>
    public static event MethodVoid OnReceivedCargo;

	/// <summary>
	/// Stores the result and notifies OnAgeSet listeners. It does not change the SDK age rating
	/// itself; that is done by SetAgeRating or SetEvsarixAgeRatingToAdult.
	/// </summary>
	public void SetAgePolicyByCOPPA(bool isValidAge)
	{
        IsValidAge = isValidAge;

        if (OnAgeSet != null)
        {
            OnAgeSet(isValidAge);
        }
    }

    /// <summary>
    /// UpdateAgeRatingWithGeoIpLocation calls this when the player's country is outside the COPPA
    /// list.
    /// </summary>
    public void SetEvsarixAgeRatingToAdult()
    {
        EvsarixClient.setAgeRating(AgeRating.Adult);
    }

	/// <summary>
	/// Polls once per second until EvsarixClient reports ready, then sets Adult or Child once and
	/// ends. It has no timeout, so it keeps polling for as long as the SDK stays not ready.
	/// </summary>
	IEnumerator SetAgeRating(bool isValidAge)
	{
        while(true)
        {
            if (EvsarixClient.isReady())
            {
                EvsarixClient.setAgeRating(isValidAge ? AgeRating.Adult : AgeRating.Child);
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    protected RemoteCreditCollection cachedRemoteCredits;
	/// <summary>
	/// Built lazily on first access from the serialized string in GameSave. Changes are persisted
	/// by writing ToString() back to GameSave.CachedRemoteCredits, as the acknowledgment callback
	/// does.
	/// </summary>
	public RemoteCreditCollection CachedRemoteCredits
	{
		get
		{
			if (cachedRemoteCredits == null)
			{
				cachedRemoteCredits = new RemoteCreditCollection(GameSave.CachedRemoteCredits);
			}
			return cachedRemoteCredits;
		}
	}

	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable keeps the kill counter and rating
	/// check from running while this component is disabled, and avoids a second subscription when
	/// it is re-enabled.
	/// </summary>
	void OnEnable()
	{
    ActionController.OnMonsterBeKilled += CheckStageForRate;
	}
	void OnDisable()
	{
    ActionController.OnMonsterBeKilled -= CheckStageForRate;
	}

	/// <summary>
	/// All SDK wiring happens only outside the editor. In the editor none of these callbacks exist,
	/// so prices, cargo settings and remote credits keep their defaults.
	/// </summary>
	void Start()
    {
        Debug.Log("I started");
        if (!Application.isEditor) {
            // Runs after a purchase started by PurchaseProduct. Setting isTakeoverEnd first ends
            // that purchase's loading popup whether the purchase succeeded or failed.
            Callbacks.set(new IPurchaseVirtualGoodCallbackDelegates((VirtualGood virtualGood, CallbackContext callbackContext, EvsarixException exception) =>
            {
                isTakeoverEnd = true;
                if (exception == null) {
                    CalviNor.Debug.Log("(PurchaseVirtualGoodCallback) purchase success");
                    ShopItemData shopitemdata;
                    // A good is granted only when its SDK id maps to a ShopItemData in
                    // DataCenter.VirtualItemDic. An unknown id is ignored, with no popup.
                    if (DataCenter.VirtualItemDic.TryGetValue(virtualGood.getVirtualGoodId(),out shopitemdata)) {
                        ActionController.Instance.OnPurchasePackageSuccess(shopitemdata.Id);
                    }
                }
                else {
                    CalviNor.Debug.LogWarning("(PurchaseVirtualGoodCallback) purchase failed: " + exception.Message.ToString());
                    // An already-owned good is handled as an undelivered purchase and starts
                    // PurchaseRestore, which shows its own math gate. A cancellation shows
                    // nothing; any other failure shows IAPFailPopup.
                    if (exception is VirtualGoodAlreadyOwnedException || exception.Message.ToString().Contains("Package already owned")) {
                        PurchaseRestore();
                    }
                    else if (!(exception is PurchaseCancelledException)) {
                        IAPFailPopup();
                    }
                }

                return;
            }));

            // Acknowledging each incoming bundle message makes the SDK fire the acknowledgment
            // callback below, and that callback is where the items are recorded.
            Callbacks.set(new IReceiveVirtualItemBundleMessageCallbackDelegates((VirtualItemBundleMessage message) =>
            {
                CalviNor.Debug.Log("message.sendAcknowledgment().execute()");
                
                message.sendAcknowledgment().execute();
            }));

			// Handles each acknowledged bundle item by item, logging every item with its source
			// and quantity, and storing it as a remote credit unless it came from a purchase or a
			// restore.
			Callbacks.set(new ISendVirtualItemBundleAcknowledgmentCallbackDelegates((VirtualItemBundleAcknowledgment acknowledgment, VirtualItemBundleAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception) =>
            {
                if (exception == null)
                {
                    VirtualItemBundle itemBundle = acknowledgment.getMessage().getVirtualItemBundle();
                    CalviNor.Debug.Log("(AcknowledgmentCallback)purchase success: " + itemBundle.ToString());
                    foreach (VirtualItemAndQuantity virtualItemAndQuantity in itemBundle.getVirtualItemAndQuantities())
                    {
                        VirtualItem item = virtualItemAndQuantity.getVirtualItem();
                        int quantity = virtualItemAndQuantity.getQuantity();
                        CalviNor.Debug.Log("(AcknowledgmentCallback)item bought: " + item.getName() + ", quantity: " + quantity);
                        // The source stays empty unless the message came from a SystemSource, in
                        // which case it is that system's id.
                        var sourceAddress = acknowledgment.getMessage().getSource();
                        string source = string.Empty;
                        if (sourceAddress is SystemSource)
                        {
                            var systemSource = (SystemSource)sourceAddress;
                            source = systemSource.getSystemId();
                        }
                        CalviNor.Debug.Log("Source: " + source);

                        var dict = new Dictionary<string,string>() 
                        { 
                            { "Source", source },
                            { "Product", item.getName() }, 
                            { "Quantity", quantity.ToString() }, 
                        };

                        LogFlurryEvent("VirtualItemCallback", dict);

                        // The purchase and restore callbacks already grant "iap" and "iap:restore"
                        // goods, so only other sources become stored remote credits. An empty
                        // source falls to default and is stored as well.
                        switch (source)
                        {
							case "iap":
								break;
							case "iap:restore":

								break;
							default:
								// Every credit is appended and the whole collection is
								// re-serialized into GameSave at once, so the credit survives a
								// restart before it is claimed.
								CachedRemoteCredits.RemoteCreditList.Add(new RemoteCredit(item.getName(), acknowledgment.getMessage().getText(), quantity, source));
								GameSave.CachedRemoteCredits = CachedRemoteCredits.ToString();
								break;
						}
                    }
                }
                else
                {
                    CalviNor.Debug.LogWarning("(AcknowledgmentCallback)purchase failed: " + exception.Message.ToString());
                }
            }));

            // Restore results arrive here after PurchaseRestore, or after a purchase failed
            // because the good was already owned.
            Callbacks.set(new IRestoreVirtualGoodsCallbackDelegates((List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception) =>
            {
                if (exception == null) {
                    CalviNor.Debug.Log("(RestoreVirtualGoodsCallback) restore purchase success");
                    CalviNor.Debug.Log("Restore List: " + virtualGoods.Count);
                    restoreItemListName.Clear();
                    foreach (var vg in virtualGoods) {
                        ShopItemData shopitemdata;
                        if (DataCenter.VirtualItemDic.TryGetValue(vg.getVirtualGoodId(), out shopitemdata)) {
                            // CheckRestoredPurchaseStatus decides whether a good still needs
                            // restoring. Only those goods are granted, with the restore flag, and
                            // listed, so goods already applied are skipped.
                            if (ActionController.Instance.CheckRestoredPurchaseStatus(shopitemdata.Id)) {
                                CalviNor.Debug.Log("Restored: "+ CalviNor.Localization.Get(shopitemdata.Name));
                                restoreItemListName.Add(CalviNor.Localization.Get(shopitemdata.Name));
                                ActionController.Instance.OnPurchasePackageSuccess(shopitemdata.Id, true);
                            }
                        }
                    }
                    // The popup gets true only if this call restored at least one item; an empty
                    // restore list gives false.
                    ActionController.Instance.ShowRestoreInfoPopup(restoreItemListName.Count > 0);
				}
                else {
                    CalviNor.Debug.LogWarning("(RestoreVirtualGoodsCallback)restore purchase failed: " + exception.Message.ToString());
                }
            }));

            // Registers this object's ITakeoverCallback methods with the SDK.
            Callbacks.add(this);

            // Applies remote settings from cargo. Each key is applied only when present, so an
            // update that leaves a key out keeps its previous value. The cargo is converted to a
            // string and re-parsed with SimpleJSON.
            Callbacks.add(new IDetectEnvarsCargoChangeCallbackDelegates((JsonObject cargo) =>
            {
                var tempcargo = cargo.ToString();
                JSONNode jsonCargo = JSON.Parse(tempcargo);
                if (jsonCargo["LogLevel"] != null)
                {
                    try {
                        // Enum.Parse throws on an unknown level name, and the level then falls
                        // back to IGNORE.
                        CalviNor.Debug.LogLevel = (CalviNor.Debug.LogLevelSetting)Enum.Parse(typeof(CalviNor.Debug.LogLevelSetting), jsonCargo["LogLevel"].Value);
                    }
                    catch {
                        CalviNor.Debug.LogLevel = CalviNor.Debug.LogLevelSetting.IGNORE;
                    }
                }

                UnityEngine.Debug.Log("CARGO: " + tempcargo);
                if (jsonCargo["Tutorial"] != null) {
                    tutorialTable = jsonCargo["Tutorial"].AsObject.GetDictionaryStringString();
                }

                if (jsonCargo["News"] != null) {
                    newsTable = jsonCargo["News"].AsObject.GetDictionaryStringString();
                }

                if (jsonCargo["EnablePowerCore"] != null) {
                    EnablePowerCore = jsonCargo["EnablePowerCore"].AsBool;
                }

                if (jsonCargo["LimitedTimeCustomization"] != null) {
                    LimitedTimeCustomization = jsonCargo["LimitedTimeCustomization"].AsObject.GetDictionaryStringBool();
                }

                // The free-upgrade values are copied into GameSetting only when Enable is true.
                // Otherwise the current GameSetting values are left as they are.
                if (jsonCargo["RemoteFreeUpgradeSettings"] != null) {
                    var node = jsonCargo["RemoteFreeUpgradeSettings"];
                    if (node["Enable"].AsBool)
                    {
                        GameSetting.FreeUpgradeResetInterval = node["FreeUpgradeResetInterval"].AsInt;
                        GameSetting.FreeUpgradeDuration = node["FreeUpgradeDuration"].AsInt;
                        GameSetting.FreeUpgradeChance = node["FreeUpgradeChance"].AsFloat;
                        GameSetting.FreeUpgradeMinTime = node["FreeUpgradeMinTime"].AsInt;
                        GameSetting.FreeUpgradeMaxTime = node["FreeUpgradeMaxTime"].AsInt;
                    }
                }

                // IsCountryInCOPPAList looks up the lowercased geo IP code, so the keys of this
                // table must be lowercase to match.
                if (jsonCargo["COPPA_Enable_Country_Dict"] != null) {
					GameSetting.COPPACountryList = jsonCargo["COPPA_Enable_Country_Dict"].AsObject.GetDictionaryStringBool();
	            }

                // When promotions are enabled the table is rebuilt from scratch by walking every
                // shop item with a ProductId other than "na" that has a mapping. When disabled,
                // the previous table is kept.
                if (jsonCargo["IAPPromotion"] != null) {
		            var IAPPromoData = jsonCargo["IAPPromotion"];
		            var enable = IAPPromoData["Enabled"].AsBool;
		            if (enable) {
			            IAPPromotion = new Dictionary<string, StoreBonus>();
			            var IAPMappings = IAPPromoData["IAPMappings"];
						foreach(var shopItemData in DataCenter.ShopItemDic.Values)
						{
							if (shopItemData.ProductId != "na" && IAPMappings[shopItemData.ProductId] != null){
								var productBonus = IAPMappings[shopItemData.ProductId];
								// Each bonus takes its currency, credit amount and message from
								// the product's mapping.
								IAPPromotion[shopItemData.ProductId] = new StoreBonus(shopItemData.ProductId,productBonus["currency"].Value, productBonus["credits"].AsLong, productBonus["message"].Value);
							}
						}
	            	}
	            }

				UnityEngine.Debug.Log("News Version Cargo Recieved");
				if (jsonCargo["NewsVersion"] != null)
				{
					newsVersionNum = jsonCargo["NewsVersion"].AsInt;
				}

				CalviNor.Debug.Log("NewsVersionNum: " + newsVersionNum);

				if (jsonCargo["EventNews"] != null) {
					eventNewsTable = jsonCargo["EventNews"].AsObject.GetDictionaryStringString();
				}


				if (jsonCargo["UpdateNews"] != null) {
					updateNewsTable = jsonCargo["UpdateNews"].AsObject.GetDictionaryStringString();
				}

                // Picks the news links for the current language right after the tables may have
                // changed.
                SetNewsLinks(Localization.language);
    
                UnityEngine.Debug.Log("News Version Cargo Recieved End");

                // Read through the ActiveBundles property; stays false until cargo sets it.
                if (jsonCargo["ActiveBundles"] != null) {
                    activeBundles = jsonCargo["ActiveBundles"].AsBool;
                }

                if (jsonCargo["EventEndDate"] != null) {
                    GameSave.EasterEventEndDate = eventEndDate = jsonCargo["EventEndDate"].Value;
                    if (OnEventDateReceived != null) OnEventDateReceived();
                }

                if (OnReceivedCargo != null) OnReceivedCargo();
            }));

            Callbacks.add(new IRegisterPushNotificationCallbackDelegates((string registrationId, PushNotificationServiceProvider provider, EvsarixException exception) =>
            {
                if (exception == null)
                {
                    CalviNor.Debug.Log("[PluginWrapper]installation id: " + DeviceIdentifiers.getInstallationId().getId() + " registrationId: " + registrationId);
                }
                else
                {
                    CalviNor.Debug.Log("[PluginWrapper]failed to register for push notification!Exception: " + exception.Message.ToString());
                }
            }));
            CalviNor.Debug.Log("[PluginWrapper]attempted to register for push notification");

            // A second cargo listener, so every cargo change also starts a fresh product lookup,
            // which refreshes prices and virtualGoodsList.
            Callbacks.add(new IDetectEnvarsCargoChangeCallbackDelegates((JsonObject cargo) =>
            {
                RequestProductDetail(PluginSettings.ProductIds);
            }));

			// Forwards each geo IP change to onDetectGeoIpLocationChange, which stores the country
			// code only once.
			Callbacks.add(new IDetectGeoIpLocationChangeCallbackDelegates((GeoIpLocation location) =>
			{
				UnityEngine.Debug.Log("GeoIpLocation changed:" + location.getCountry());
				onDetectGeoIpLocationChange(location);
			}));

            // First product lookup. Until it succeeds, PurchaseProduct has no goods to match
            // against.
            RequestProductDetail(PluginSettings.ProductIds);

			// Starts OneSignal with the notification-opened handler below.
			OneSignal.StartInit(oneSignalAppKey).HandleNotificationOpened (HandleNotificationOpened).EndInit ();

            // A failure in push registration is caught and logged, so it cannot abort the rest of
            // startup.
            try{
                PushNotifications.registerDevice().execute();
            }
            catch {
                Debug.Log("Fail to register pushnotification");
            }
		}
	}

	/// <summary>
	/// A language missing from a table keeps the current link, which may be the default or a link
	/// chosen earlier for another language.
	/// </summary>
	public void SetNewsLinks(string language)
	{
		if (eventNewsTable != null && eventNewsTable.ContainsKey(language)) 
		{
			eventNewsLink = eventNewsTable [language];
		}

		if (updateNewsTable != null && updateNewsTable.ContainsKey(language)) 
		{
			updateNewsLink = updateNewsTable [language];
		}
	}

	static void HandleNotificationOpened (OSNotificationOpenedResult result)
	{
	}

    /// <summary>
    /// Queries all virtual goods from the SDK and records, keyed by virtual good id, each good's
    /// display price, numeric value and currency in DataCenter. It then keeps the list for
    /// PurchaseProduct. Does nothing in the editor.
    /// </summary>
    public void RequestProductDetail(List<string> productIds)
    {
        if (!Application.isEditor) {
            VirtualGoods.find().setCallback(new IFindVirtualGoodsCallbackDelegates((List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception) =>
            {

                if (exception == null) {
                    CalviNor.Debug.Log("virtualGoods" + virtualGoods.Count);
                    foreach (var vg in virtualGoods) {
                        // Store-localized data is used when present. Otherwise the display price
                        // is built by appending the currency to the SDK price; for example, a
                        // price of 0.99 and currency USD give "0.99USD".
                        if (vg.getAppStoreLocalizedData() != null) {
                            UnityEngine.Debug.Log("AppStoreLocalizedData of " + vg.getName() + ": " + vg.getAppStoreLocalizedData().getPriceAndCurrency().getPrice());
                            UnityEngine.Debug.Log("AppStoreLocalizedData of " + vg.getName() + ": " + vg.getAppStoreLocalizedData().getPriceAndCurrency().getValue());
                            UnityEngine.Debug.Log("AppStoreLocalizedData of " + vg.getName() + ": " + vg.getAppStoreLocalizedData().getPriceAndCurrency().getCurrency());

                            DataCenter.ProductLocalPriceList[vg.getVirtualGoodId()] = vg.getAppStoreLocalizedData().getPriceAndCurrency().getPrice();
                            DataCenter.ProductLocalPriceValueList[vg.getVirtualGoodId()] = vg.getAppStoreLocalizedData().getPriceAndCurrency().getValue();
                            DataCenter.ProductLocalPriceCurrencyList[vg.getVirtualGoodId()] = vg.getAppStoreLocalizedData().getPriceAndCurrency().getCurrency();
                        } 
                        else {
							UnityEngine.Debug.Log("price and currency of " + vg.getVirtualGoodId() + ": " + vg.getPriceAndCurrency().getPrice() + vg.getPriceAndCurrency().getCurrency());
							UnityEngine.Debug.Log("AppStoreLocalizedData of " + vg.getName() + ": " + vg.getPriceAndCurrency().getValue());
							UnityEngine.Debug.Log("AppStoreLocalizedData of " + vg.getName() + ": " + vg.getPriceAndCurrency().getCurrency());

							DataCenter.ProductLocalPriceList[vg.getVirtualGoodId()] = vg.getPriceAndCurrency().getPrice() + vg.getPriceAndCurrency().getCurrency();
                            DataCenter.ProductLocalPriceValueList[vg.getVirtualGoodId()] = vg.getPriceAndCurrency().getValue();
							DataCenter.ProductLocalPriceCurrencyList[vg.getVirtualGoodId()] = vg.getPriceAndCurrency().getCurrency();
                        }
                    }
                    // Replaced only on success, so a failed refresh keeps the previous list.
                    virtualGoodsList = virtualGoods;
                }
                else {
                    CalviNor.Debug.LogWarning("error occur when requesting product detail: " + exception.Message.ToString());
                }
            })).execute();
        }
    }

    /// <summary>
    /// Needs network; when offline, IsNetworkAvailable shows the no-internet popup instead. It also
    /// needs a passed math gate. The result arrives in the restore callback registered in Start.
    /// </summary>
    public void PurchaseRestore()
    {
        if (IsNetworkAvailable)
        {
            PopupManager.Instance.HandleShowMathGatePopup(() =>
            {
                if (!Application.isEditor)
                {
					VirtualGoods.restore().execute();
					LogFlurryEvent("PurchaseRestore");
                    CalviNor.Debug.Log("Restoring Purchase");
                }
            });
        }
    }

    /// <summary>
    /// Returns the availability of a limited time customization
    /// </summary>
    /// <param name="data">CustomizationData</param>
    public bool CheckCustomizationAvailability(CustomizationContentData data)
    {
        // A customization missing from the remote table is available only if it is not
        // limited-time. A listed one follows the remote flag exactly; for example, an entry "12":
        // false hides SaveCode 12 even when it is not limited-time.
        bool result;
        if (!LimitedTimeCustomization.TryGetValue(data.SaveCode.ToString(),out result)) {
            // On non limitd time
            return !data.LimitedTime;
        }

        // Limited time and enabled (if true)
        return result;
    }

    public void PurchaseProduct(string productId)
    {
        if (IsNetworkAvailable)
        {
            // Runs only after the player passes the math gate.
            UnityAction action = () =>
            {
                    CalviNor.Debug.Log("preparing to purchase product: " + productId);
                    if (virtualGoodsList != null) {
                        CalviNor.Debug.Log("VG Count: " + virtualGoodsList.Count.ToString());
                        foreach (var vg in virtualGoodsList) {
                            CalviNor.Debug.Log("VG: " + vg.getVirtualGoodId().ToString());
                            // Linear search over the cached goods. An id that is not in the list
                            // does nothing and shows no popup.
                            if (vg.getVirtualGoodId().Equals(productId)) {
                                vg.purchase().execute();
                                // Clearing the flag makes the loading popup wait until the
                                // purchase callback sets it again, with TakeoverTimeout as the
                                // fallback.
                                isTakeoverEnd = false;
                                PopupManager.Instance.ShowAdvanceLoadingPopup(() => { return IsTakeoverEnd; }, TakeoverTimeout, 600); 
                                break;
                            }
                        }
                    }
                    else {
                        CalviNor.Debug.LogWarning("Error: virtualGoodsList is not initialized!Will try to initialize again!");
                        // A missing list starts a fresh lookup, but this purchase is not retried;
                        // the player has to tap again.
                        RequestProductDetail(PluginSettings.ProductIds);
                    }
                };

            PopupManager.Instance.HandleShowMathGatePopup(action);
        }
    }

	public void onDetectGeoIpLocationChange(GeoIpLocation location)
	{
		// Only the first location received while GameSetting.didReceiveGeoIp is false is saved.
		// Later changes are ignored.
		if (!GameSetting.didReceiveGeoIp) {
            GameSave.GeoIpLocationCountryCode = location.getCountry().ToLower();
		}
		GameSetting.didReceiveGeoIp = true;
	}
    /// <summary>
    /// Reads the country straight from the Android SDK through Java interop, retrying every 60
    /// seconds until it gets a non-empty code. If the Java calls keep throwing, the loop keeps
    /// retrying and never reaches the rating step.
    /// </summary>
    public IEnumerator UpdateAgeRatingWithGeoIpLocation()
    {
        var receiveCountryCodeFromEvsarix = false;
        while(!receiveCountryCodeFromEvsarix) {
            try
            {
                var jc = new AndroidJavaClass("evsarix.android.impl.EvsarixInternal");
                var EvsarixInernal = jc.CallStatic<AndroidJavaObject>("getInstance");
                var EvsarixContext = EvsarixInernal.Call<AndroidJavaObject>("getEvsarixContext");
                var GeoIpLocation = EvsarixContext.Call<AndroidJavaObject>("getGeoIpLocation");
                var country = GeoIpLocation.Call<string>("getCountry");
                if (!string.IsNullOrEmpty(country)) {
                    GameSave.GeoIpLocationCountryCode = country.ToLower();
                    receiveCountryCodeFromEvsarix = true;
                }
            }
            catch(Exception e) { 
                Debug.Log("Receive country code from evsarix error: " + e.Message);
            }

            if (!receiveCountryCodeFromEvsarix) {
                yield return new WaitForSeconds(60);    
            }
        }

        // Once a code is stored, only a country outside the COPPA list gets the Adult rating. The
        // rating is otherwise left as it is.
        if (string.IsNullOrEmpty(GameSave.GeoIpLocationCountryCode)) 
            yield break;

        Debug.Log("Geo ip country: " + GameSave.GeoIpLocationCountryCode + " Is country in list " + IsCountryInCOPPAList());
        if (!IsCountryInCOPPAList()) {
            SetEvsarixAgeRatingToAdult();
        }
        yield return null;
    }

    /// <summary>
    /// Returns true, meaning COPPA applies, when the list or the country code is missing. Otherwise
    /// only a country listed with true counts; for example, "us": true gives true, while an
    /// unlisted "fr" gives false.
    /// </summary>
    public bool IsCountryInCOPPAList()
    {
        if (GameSetting.COPPACountryList == null)
            return true;

        if (string.IsNullOrEmpty(GameSave.GeoIpLocationCountryCode))
            return true;

        bool result;
        return GameSetting.COPPACountryList.TryGetValue(GameSave.GeoIpLocationCountryCode, out result) && result;
    }

    /// <summary>
    /// True once any product lookup has succeeded.
    /// </summary>
    public bool CheckIsIAPAvailable()
    {
        return virtualGoodsList != null;
    }

    /// <summary>
    /// Outside the editor a video counts as available only with network and a precise count above
    /// zero, so an imprecise count is treated as none. In the editor it is always true.
    /// </summary>
    public bool CheckVideoAvailability()
    {
        if (!Application.isEditor)
        {
            var taAvail = Takeovers.checkAvailability(VideoOffer);
            var count = taAvail.getAvailableCount();
            var isPrecise = taAvail.isPrecise();
            Debug.Log("Reward video is precise: " + isPrecise + ";  count : " + count);
            return AppDataManager.IsNetworkReachable ? (isPrecise ? count > 0 : false) : false;
        }
        return true;
    }

    
    /// <summary>
    /// Reading this property has a side effect: when offline it shows the no-internet popup, so
    /// callers do not show their own.
    /// </summary>
    public bool IsNetworkAvailable {
        get {
            if (AppDataManager.IsNetworkReachable) {
                CalviNor.Debug.Log("Can reach internet");
                return true;
            }
            else {
                CalviNor.Debug.Log("No internet connection");
                PopupManager.Instance.NoInternetPopup();
                return false;
            }
        }
    }

    
    #region Takeover Calls

    /// <summary>
    /// Logs Watch_Video before the network check, so the event is sent even when offline. The
    /// reward is delivered later, when onDismissTakeover runs for the video.
    /// </summary>
    public void ShowVideoAd()
    {
		var flurryParam = new Dictionary<string, string>();
		// The stage id is rounded to buckets of 100 and the prestige count to buckets of 10 by
		// FlurryParamRounding.
		flurryParam.Add("Current_Stage: ", Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.Data.Id,100));
        flurryParam.Add(CachedVideoReward.FlurryType, CachedVideoReward.Description);
		flurryParam.Add("Prestige_Count: ", Instance.FlurryParamRounding(GameSave.PrestigeTimes,10));
		Instance.LogFlurryEvent("Watch_Video", flurryParam);
		var AnalyticsParameter = new Dictionary<string, object>()
		{
            { "description", CachedVideoReward.Description },
		};
        if (IsNetworkAvailable)
        {
            // No loading popup is shown here, so only onEndTakeoverRequest sets isTakeoverEnd back
            // to true.
            isTakeoverEnd = false;
            PauseGameSound();
            AppEvents.report(VideoOffer).execute();
        }
    }

    /// <summary>
    /// Gated by network and a math gate. Inside the gate it pauses sound, opens support and shows a
    /// loading popup that waits for the takeover to end.
    /// </summary>
    public void ShowCustomerSupport()
    {
        if (IsNetworkAvailable)
        {
            PopupManager.Instance.HandleShowMathGatePopup(() =>
            {
                if (!Application.isEditor)
                {
                    PauseGameSound();
                    isTakeoverEnd = false;
                    AppEvents.report("customersupport").execute();
                    LogFlurryEvent("CustomerSupport");
                    CalviNor.Debug.Log("Showing Customer Support");
                    PopupManager.Instance.ShowAdvanceLoadingPopup(() => { return IsTakeoverEnd; }, TakeoverTimeout, 600);
                }
            });
        }
    }

    /// <summary>
    /// Unlike customer support, the privacy policy opens without a math gate.
    /// </summary>
    public void ShowPrivacyPolicy()
    {
        if (IsNetworkAvailable && !Application.isEditor)
        {
            isTakeoverEnd = false;
            PauseGameSound();
            AppEvents.report("privacypolicy").execute();
            LogFlurryEvent("PrivacyPolicy");
            CalviNor.Debug.Log("Showing Privacy Policy");
            PopupManager.Instance.ShowAdvanceLoadingPopup(() => { return IsTakeoverEnd; }, TakeoverTimeout, 600);
        }
    }

    /// <summary>
    /// Unlike the other overlays, this neither pauses sound nor clears isTakeoverEnd.
    /// </summary>
    public void ShowMoreApps()
    {
        if (IsNetworkAvailable && !Application.isEditor)
        {
            UnityAction action = () =>
            {
                AppEvents.report("moreapps").execute();
                LogFlurryEvent("MoreApps");
                CalviNor.Debug.Log("Showing More Apps");
            };

            PopupManager.Instance.HandleShowMathGatePopup(action);

        }
    }

    /// <summary>
    /// Starts the rating popup chain instead of opening the store page directly.
    /// </summary>
    public void RateApp()
    {
        RatePopupHello();
    }

    /// <summary>
    /// Reached from the rating popup's confirm button. Once the gate passes, GameRated sets
    /// RatingStatus to 2, which ends future prompts.
    /// </summary>
    public void ShowRateApp()
    {
        if (IsNetworkAvailable && !Application.isEditor)
        {
            UnityAction action = () =>
            {
                AppEvents.report("Rate").execute();
                GameRated();
                CalviNor.Debug.Log("Moving to rate");
            };

            PopupManager.Instance.HandleShowMathGatePopup(action);
        }
    }

    public void ShowFBPage()
    {
		ShowTakeoverWithLoadingPopup("FBPage","ShowFBPage");
    }

	/// <summary>
	/// Shared path for gated overlays: math gate, then pause sound, clear isTakeoverEnd, report
	/// eventName and log flurryName. The loading popup ends when the takeover ends, or through
	/// TakeoverTimeout.
	/// </summary>
	public void ShowTakeoverWithLoadingPopup(string eventName, string flurryName)
	{
		if (IsNetworkAvailable && !Application.isEditor)
		{
			UnityAction action = () =>
			{
                PauseGameSound();
				isTakeoverEnd = false;
				AppEvents.report(eventName).execute();
				LogFlurryEvent(flurryName);
				CalviNor.Debug.Log("Showing " + eventName);
                PopupManager.Instance.ShowAdvanceLoadingPopup(() => { return IsTakeoverEnd; }, TakeoverTimeout, 600);
			};

			PopupManager.Instance.HandleShowMathGatePopup(action);
		}
	}

	/// <summary>
	/// Reports the tutorial event for the current language from cargo, falling back to
	/// defaultTutorial. The event name alone selects which overlay opens. Offline or in the editor
	/// it only logs the name.
	/// </summary>
	public void ShowTutorial()
    {
        var url = defaultTutorial;
        if (tutorialTable != null && tutorialTable.ContainsKey(Localization.language)) {
            url = tutorialTable[Localization.language];
        }

        if (IsNetworkAvailable && !Application.isEditor) {
            isTakeoverEnd = false;
			AppEvents.report(url).execute();
            PopupManager.Instance.ShowAdvanceLoadingPopup(() => { return IsTakeoverEnd; }, TakeoverTimeout, 600);
            PauseGameSound();
        }
        else
            CalviNor.Debug.Log("Try to show: " + url);
    }

    /// <summary>
    /// Called by a loading popup when the flag does not return to true in time. It resumes sound
    /// and warns about the connection, but leaves isTakeoverEnd false.
    /// </summary>
    public void TakeoverTimeout(){
        ResumeGameSound();
        PopupManager.Instance.UnstableInternetPopup();
    }

    /// <summary>
    /// Reported without a math gate, a loading popup or a sound pause.
    /// </summary>
    public void ShowTermsOfService()
    {
        if (IsNetworkAvailable) {
			AppEvents.report("TermsOfService").execute();
            LogFlurryEvent("Showing_TOS");
        }
    }
    public void ShowCredits()
    {
        if (IsNetworkAvailable) {
			AppEvents.report("Credits").execute();
            LogFlurryEvent("Showing_Credits");
        }
    }
    public void ShowStory()
    {
        if (IsNetworkAvailable) {
			AppEvents.report("Story").execute();
            LogFlurryEvent("Showing_Story");
        }
    }

    /// <summary>
    /// Reports an app event through AppEvents, with optional string parameters. A null dictionary
    /// sends the event alone.
    /// </summary>
    public void LogFlurryEvent(string eventName,Dictionary<string, string> param= null)
    {
        if (param == null)
        {
            AppEvents.report(eventName).execute();
            Debug.Log("Flurry: " + eventName);
        }
        else
        {
            AppEvents.report(eventName).setParameters(param).execute();
            Debug.Log("FlurryParam: " + eventName);
        }
    }

    /// <summary>
    /// Stage id is rounded to buckets of 100, prestige count to buckets of 5 and highest stage to
    /// buckets of 10.
    /// </summary>
    public Dictionary<string,string > CommonFlurryLogParams()
    {
       return new Dictionary<String, String>
        {
            {"Current_Stage: ", Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.Data.Id,100)},
            {"Prestige_Count: ", Instance.FlurryParamRounding(GameSave.PrestigeTimes,5)},
            {"Highest_Stage: ", Instance.FlurryParamRounding(GameSave.HighestRound,10)}
        };
    }

    /// <summary>
    /// Rounds a number down to a multiple of levelsOfSeperation using integer division: 250 with
    /// 100 gives "200+", while 99, and any negative number, gives "&lt; 100". levelsOfSeperation
    /// must not be 0, since the division would throw.
    /// </summary>
    public string FlurryParamRounding(int number, int levelsOfSeperation)
    {
        if (number / levelsOfSeperation < 1)
        {
            return "< " + levelsOfSeperation;
        }
        else
        {
            return ((number / levelsOfSeperation)*levelsOfSeperation) + "+";
        }
    }

	/// <summary>
	/// Same bucketing for long values; for example, 1234 with 10 gives "1230+".
	/// </summary>
	public string FlurryParamRounding(long number, int levelsOfSeperation)
	{
		if (number/levelsOfSeperation < 1)
		{
			return "< " + levelsOfSeperation;
		}
		else
		{
			return ((number/levelsOfSeperation) * levelsOfSeperation) + "+";
		}
	}


    #endregion

    public void onStartTakeoverRequest(TakeoverEvent takeoverEvent)
    {
        CalviNor.Debug.Log("onStartTakeoverRequest" + takeoverEvent.getEvent());
    }

    /// <summary>
    /// Every loaded takeover is shown with the SDK's built-in view; none is filtered here.
    /// </summary>
    public void onLoadTakeover(TakeoverEvent takeoverEvent, TakeoverResponse takeoverResponse)
    {
        CalviNor.Debug.Log("onLoadTakeover: " + takeoverEvent.getEvent());
        takeoverResponse.showBuiltInView();
    }

    /// <summary>
    /// Any dismissal of the video overlay shows the reward popup through FinishVideoPopup and logs
    /// Video_Complete. Other overlays only log.
    /// </summary>
    public void onDismissTakeover(TakeoverEvent takeoverEvent)
    {
        CalviNor.Debug.Log("onDismissTakeover: " + takeoverEvent.getEvent());
		var eventName = takeoverEvent.getEvent();
		if (eventName.Equals(VideoOffer))
      	{
			FinishVideoPopup();
			var flurryParam = new Dictionary<string, string>();
			flurryParam.Add("Current_Stage: ", Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound,100));
			flurryParam.Add(CachedVideoReward.FlurryType, CachedVideoReward.Description);
			flurryParam.Add("Prestige_Count: ", Instance.FlurryParamRounding(GameSave.PrestigeTimes,10));
			LogFlurryEvent("Video_Complete", flurryParam);
			var AnalyticsParameter = new Dictionary<string, object>()
			{
                { "description", CachedVideoReward.Description },
			};
        }
    }

    /// <summary>
    /// A failed video gives the player the compensation popup instead. Other failures only log.
    /// </summary>
    public void onFailTakeover(TakeoverEvent takeoverEvent, EvsarixException exception)
    {
        CalviNor.Debug.Log("onFailTakeover: " + takeoverEvent.getEvent() + " with exception: " + exception.Message.ToString());
        if (takeoverEvent.getEvent().Equals(VideoOffer))
        {
            NoVideoPopup();
        }
    }

    /// <summary>
    /// Always ends the overlay state: sound resumes and isTakeoverEnd returns to true, which stops
    /// any loading popup polling it.
    /// </summary>
    public void onEndTakeoverRequest(TakeoverEvent takeoverEvent)
    {
        CalviNor.Debug.Log("onEndTakeoverRequest: " + takeoverEvent.getEvent());
        ResumeGameSound();
        isTakeoverEnd = true;
    }

	/// <summary>
	/// SFX is switched back on only if PauseGameSound turned it off, as tracked by isTemPauseSound,
	/// so a player who had SFX off stays muted.
	/// </summary>
	public void ResumeGameSound()
	{
		if (GameSave.MusicOn) SoundManager.Instance.ResumeBGM();
        if (isTemPauseSound)
        {
            isTemPauseSound = false;
            SoundManager.Instance.ToggleSFX(true);
        }
	}

	/// <summary>
	/// Music is paused only when enabled. SFX is switched off only when it was on, and the change
	/// is recorded so that ResumeGameSound can undo exactly that.
	/// </summary>
	public void PauseGameSound()
	{
		if (GameSave.MusicOn) SoundManager.Instance.PauseBGM();
        if (GameSave.SfxOn)
        {
            isTemPauseSound = true;
            SoundManager.Instance.ToggleSFX(false);
        }
	}


    #region Pop-Ups

    /// <summary>
    /// True only between a PauseGameSound that muted SFX and the next ResumeGameSound.
    /// </summary>
    private bool isTemPauseSound;


    /// <summary>
    /// Replaces the cached reward with a fixed Fairy compensation reward and shows a popup whose OK
    /// button grants it. The description is formatted with 1 and the localized gems label.
    /// </summary>
    public void NoVideoPopup()
    {
        CachedVideoReward = new VideoReward(VideoRewardType.Fairy, 7, "No_video_compensate_reward");

        var hash = new Hashtable();
        hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        hash[PopupProperty.Title] = "txt_oops";
        hash[PopupProperty.Description] = string.Format(Localization.Get("txt_no_video_reward"), 1,Localization.Get("txt_gems"));

        hash[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", () =>
        {
            ActionController.Instance.GetVideoReward(CachedVideoReward, Vector3.zero);
        }, SpriteAlignment.BottomCenter, false,
           new Vector3(0, 100));

        PopupManager.Instance.ShowPopup(hash);
    }

    /// <summary>
    /// A Fairy reward opens the fairy popup with the data looked up by the reward id; an id missing
    /// from FairyDataDic throws KeyNotFoundException. Other reward types show a collect popup whose
    /// button grants the reward. Nothing happens when no reward is cached.
    /// </summary>
    public void FinishVideoPopup()
    {
        if (CachedVideoReward != null)
        {
            if (CachedVideoReward.RewardType == VideoRewardType.Fairy)
            {
                var hash = new Hashtable();
                hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.FairyPopup);
                hash["isReward"] = true;
                hash["data"] = DataCenter.FairyDataDic[CachedVideoReward.Id];
                PopupManager.Instance.ShowPopup(hash);
            }
            else
            {
                var hash = new Hashtable();
                hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.VideoRewardPopup);
                hash[PopupProperty.Title] = "txt_thankyou";
                hash["isReward"] = true;
                hash[PopupProperty.Description] = Localization.Get("txt_video_reward");

                hash[PopupProperty.ConfirmButton] = new ButtonFormat("txt_collect_reward", () =>
                {
                    ActionController.Instance.GetVideoReward(CachedVideoReward, Vector3.zero);
                }, SpriteAlignment.BottomCenter, true,
                        new Vector3(0, 80));

                PopupManager.Instance.ShowPopup(hash);
            }
        }
    }

	/// <summary>
	/// RatingStatus 0 shows the first-time text, and any other value (RateLater sets 1) shows the
	/// repeat text. Sure leads to RatePopupRate; the dismiss button leads to RatePopupFeedback.
	/// </summary>
	public void RatePopupHello()
    {
        var hash = new Hashtable();
        hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.TutorialHints);
        hash[PopupProperty.Image] = TutorialController.Sprites.GetSpriteByName("tut_icon_9");
        hash[PopupProperty.Title] = "txt_whoa";
        if (GameSave.RatingStatus == 0) {
			hash[PopupProperty.Description] =  "txt_enjoying_game";
        }
        else {
			hash[PopupProperty.Description] = "txt_enjoying_game_2";
        }
        hash[PopupProperty.ConfirmButton] = new ButtonFormat("txt_sure", RatePopupRate, SpriteAlignment.BottomRight,
						false, new Vector3(-200f, 90f, 0f));
		hash[PopupProperty.DismissButton] = new ButtonFormat("txt_not_really_enjoyed", RatePopupFeedback, SpriteAlignment.BottomLeft,
						false, new Vector3(200f, 90f, 0f));
        PopupManager.Instance.AddPopupToQueueAndShow(hash);

    }

	/// <summary>
	/// Sure opens feedback through GiveFeedback; No thanks calls NoRate. Both set RatingStatus to
	/// 2.
	/// </summary>
	public void RatePopupFeedback()
    {
		var hash = new Hashtable();
		hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.TutorialHints);
        hash[PopupProperty.Image] = TutorialController.Sprites.GetSpriteByName("tut_icon_9");
		hash[PopupProperty.Title] = "txt_feedback_title";
		hash[PopupProperty.Description] =  "txt_give_feedback";
		hash[PopupProperty.ConfirmButton] = new ButtonFormat("txt_sure", GiveFeedback, SpriteAlignment.BottomRight,
						false, new Vector3(-200, 90));
		hash[PopupProperty.DismissButton] = new ButtonFormat("txt_no_thanks", NoRate, SpriteAlignment.BottomLeft,
						false, new Vector3(200, 90));
		PopupManager.Instance.AddPopupToQueueAndShow(hash);

    }

	/// <summary>
	/// Sure goes to ShowRateApp; Maybe later calls RateLater, which keeps the player eligible for a
	/// later prompt.
	/// </summary>
	public void RatePopupRate()
    {
		var hash = new Hashtable();
		hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.TutorialHints);
        hash[PopupProperty.Image] = TutorialController.Sprites.GetSpriteByName("tutorial_icon_9_a");
		hash[PopupProperty.Title] = "txt_rating_title";
		hash[PopupProperty.Description] =  "txt_give_rating";
		hash[PopupProperty.ConfirmButton] = new ButtonFormat("txt_sure", ShowRateApp, SpriteAlignment.BottomRight,
						false, new Vector3(-200, 90));
		hash[PopupProperty.DismissButton] = new ButtonFormat("txt_maybe_later", RateLater, SpriteAlignment.BottomLeft,
						false, new Vector3(200, 90));
		PopupManager.Instance.AddPopupToQueueAndShow(hash);
	}

	/// <summary>
	/// Shown for purchase failures other than a cancellation or an already-owned good.
	/// </summary>
	public void IAPFailPopup()
    {
		var hash = new Hashtable();
		hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
		hash[PopupProperty.Title] = "txt_purchase_failed";
		hash[PopupProperty.Description] =  "txt_sorry_fail";
		hash[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter,
						false, new Vector3(0, 100));
		PopupManager.Instance.ShowPopup(hash);
	}

	/// <summary>
	/// Status 1 keeps the player eligible at the next multiple of 500 kills, and clearing isRating
	/// lets that prompt be shown in this session.
	/// </summary>
	public void RateLater()
    {
		GameSave.RatingStatus = 1;
        isRating = false;
    }

    /// <summary>
    /// Status 2 stops CheckStageForRate from prompting again.
    /// </summary>
    public void GameRated()
    {
         var flurryParam = new Dictionary<string, string>();
         flurryParam.Add("Current_Stage: ", FlurryParamRounding((DataCenter.Instance.CurrentStage.Data.Id), 100));
         Instance.LogFlurryEvent("Rate_App",flurryParam);
         GameSave.RatingStatus = 2;
    }

    /// <summary>
    /// Also sets status 2, so declining ends all future prompts just as rating does.
    /// </summary>
    public void NoRate()
    {
        var flurryParam = new Dictionary<string, string>();
        flurryParam.Add("Current_Stage: ", FlurryParamRounding((DataCenter.Instance.CurrentStage.Data.Id), 100));
        Instance.LogFlurryEvent("No_Rate",flurryParam);
        GameSave.RatingStatus = 2;


    }

    /// <summary>
    /// Ends the prompts with status 2, then opens customer support, which has its own network check
    /// and math gate.
    /// </summary>
    public void GiveFeedback()
    {
        var flurryParam = new Dictionary<string, string>();
        flurryParam.Add("Current_Stage: ", FlurryParamRounding((DataCenter.Instance.CurrentStage.Data.Id), 100));
        Instance.LogFlurryEvent("Give_Feedback",flurryParam);
        GameSave.RatingStatus = 2;
        ShowCustomerSupport();
    }




    /// <summary>
    /// Every kill adds one to the saved total. On each multiple of 500 (500, 1000 and so on), a
    /// player with status 0 or 1 gets the rating prompt, at most once per session unless RateLater
    /// resets isRating.
    /// </summary>
    void CheckStageForRate(EnemyType type) {
        GameSave.TotalMonstersDefeated++;
		if (GameSave.TotalMonstersDefeated % 500 == 0)
		{
			if(GameSave.RatingStatus == 0 || GameSave.RatingStatus == 1)
			{
				if (!isRating)
				{
					RateApp();
                    isRating = true;
				}
			}
		}
    }
    #endregion

    /// <summary>
    /// Same pattern as ShowTutorial: uses the cargo news event for the current language or
    /// defaultNews, and only logs the name when offline or in the editor.
    /// </summary>
    public void ShowNews()
    {
        var url = defaultNews;
        if (newsTable != null && newsTable.ContainsKey(Localization.language)) {
            url = newsTable[Localization.language];
        }

        if (IsNetworkAvailable && !Application.isEditor) {
            isTakeoverEnd = false;
			AppEvents.report(url).execute();
            PopupManager.Instance.ShowAdvanceLoadingPopup(() => { return IsTakeoverEnd; }, TakeoverTimeout, 600);
            PauseGameSound();
        }
        else
            CalviNor.Debug.Log("Try to show: " + url);
    }
}
