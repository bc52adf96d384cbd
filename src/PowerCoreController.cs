/*
 * Tracks which heroes can still claim a daily scan reward and keeps an alert icon in step with
 * that state. On Awake and on each new in-game day, it asks the callback handler to refresh the
 * saved availabilities, rebuilds the bit array from GameSave, then re-evaluates the alert. When a
 * scan completes for an available hero, the reward is queued, the popup opens on the reward page,
 * and that hero's bit is cleared. ExecuteEffect later applies every queued reward through the
 * handler and empties the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviNor;
using UnityEngine.UI;

public class PowerCoreController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last controller to wake is the one exposed; CheckAnyAvailability reads
    /// the hero list through it.
    /// </summary>
    public static PowerCoreController Instance;

    [SerializeField]private Image alertIcon;
    [SerializeField]protected GameObject powerCoreButton;

    private SpriteReference sprites;
    /// <summary>
    /// Loads the sprite asset from Resources on first access and caches it; if the load finds
    /// nothing, each later access tries again.
    /// </summary>
    public SpriteReference Sprites {
        get {
            if (sprites == null)
            {
                sprites = 
                Resources.Load<SpriteReference>(
                    "ImageDic/PowerCoreImages"
                );
            }
            return sprites;
        }
    }
    
    private PowerCorePopup popup;

    /// <summary>
    /// Hero ids whose availability bits are checked for the alert icon; each value indexes into
    /// powercoreAvalibility.
    /// </summary>
    private List<int> heroIdList = new List<int>(){
        0,
        (int)HeroId.zeppar,
        (int)HeroId.coronya,
        (int)HeroId.sonson,
        (int)HeroId.beatres,
    };
    public List<int> HeroIdList {
        get { return heroIdList; }
    }
    
    /// <summary>
    /// One bit per hero id, true while that hero can still claim the reward; on a new day it is
    /// replaced wholesale from GameSave rather than edited in place.
    /// </summary>
    protected CustomBitArray powercoreAvalibility = new CustomBitArray();
    public CustomBitArray PowercoreAvalibility {
        get {  return powercoreAvalibility; }
    }
    protected List<PowerCoreData> rewardList = new List<PowerCoreData>();

    private void Awake ()
    {
        Instance = this;

        // The handler's refresh runs before the saved availabilities are read, so the array is
        // built from whatever the refresh leaves in GameSave.
        SceneInstance<PowerCoreCallbackHandler>.Instance.UpdatePowerCoreRewardAvailabilities(); 
        powercoreAvalibility = new CustomBitArray(GameSave.PowerCoreRewardAvailabilities);
        CheckAnyAvailability();
    }

    private void OnEnable ()
    {
        // Subscribed only while enabled and removed in OnDisable, so a disabled controller ignores
        // scans and day changes.
        PowerCoreCallbackHandler.OnScanComplete += OnScanComplete;
        InGameTimer.OnNewDay += OnNewDay;
        PluginWrapper.OnReceivedCargo += OnReceivedCargo;
    }

    private void OnDisable ()
    {
        PowerCoreCallbackHandler.OnScanComplete -= OnScanComplete;
        InGameTimer.OnNewDay -= OnNewDay;
        PluginWrapper.OnReceivedCargo -= OnReceivedCargo;
    }

    private void OnReceivedCargo ()
    {
        powerCoreButton.SetActive(PluginWrapper.Instance.EnablePowerCore);
    }

    private void OnNewDay (System.DateTime date)
    {
        SceneInstance<PowerCoreCallbackHandler>.Instance.UpdatePowerCoreRewardAvailabilities(); 
        powercoreAvalibility = new CustomBitArray(GameSave.PowerCoreRewardAvailabilities);
        CheckAnyAvailability();
    }

    public void ShowPowerCorePopup ()
    {
        var parameter = new Hashtable();
        parameter[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.PowerCorePopup);
        parameter[PopupProperty.Title] = "txt_powercore_title";
        popup = SceneInstance<PopupManager>.Instance.ShowPopup(parameter) as PowerCorePopup;
    }

    public void ShowPowerCorePopup (int page, int id)
    {
        // Opens the popup first if none is held, so SwitchPage has a target.
        if (popup == null)
            ShowPowerCorePopup();
         
        popup.SwitchPage(page, id);
    }

    /// <summary>
    /// The device scans a toy with the camera and answers PowerCoreCallbackHandler.OnScanResult
    /// with the toy's SKU.
    /// </summary>
    public void OpenPowerCoreScanning ()
    {
        new AndroidJavaClass("com.calvinor.powercore.PowerCoreScanner").CallStatic("startScan", SceneInstance<PowerCoreCallbackHandler>.Instance.name, "OnScanResult");
    }

    /// <summary>
    /// Only the first scan per hero per day is queued. For example, a scan for hero 3 while bit 3
    /// is true queues the data, opens page 3 for that hero and clears bit 3. A second scan for hero
    /// 3 that day takes the else branch and opens page 2 with id 1.
    /// </summary>
    public void OnScanComplete (PowerCoreData data)
    {
        if (powercoreAvalibility[data.HeroId])
        {
            rewardList.Add(data);
            ShowPowerCorePopup(3, data.HeroId);
            powercoreAvalibility[data.HeroId] = false;
            CheckAnyAvailability();
        } else 
        {
            ShowPowerCorePopup(2, 1);
        }
    }

    public void ExecuteEffect ()
    {
        // Effects run in the order the scans arrived; the list is then replaced so each reward's
        // effect runs only once.
        foreach (PowerCoreData data in rewardList)
        {
            SceneInstance<PowerCoreCallbackHandler>.Instance.PowerCoreEffect(data.Id);
        }
        rewardList = new List<PowerCoreData>();
    }

    /// <summary>
    /// True if any queued reward that has not yet been executed belongs to the given hero id.
    /// </summary>
    public bool CheckRewardList (int id) {
        foreach (PowerCoreData data in rewardList)
            if (data.HeroId == id)
                return true;
        return false;
    }

    public void OnRewardAvailable()
    {
        alertIcon.enabled = true;
    }

    public void OnRewardUnavailable()
    {
        alertIcon.enabled = false;
    }

    /// <summary>
    /// The icon shows if at least one listed hero has a positive damage modifier and its bit still
    /// set; the first match ends the loop, otherwise the icon is hidden.
    /// </summary>
    public void CheckAnyAvailability()
    {
        foreach (int heroid in Instance.HeroIdList)
        {
            if (GameSave.GetPowerCoreDamageModifier(heroid) > 0 && powercoreAvalibility[heroid])
            {
                OnRewardAvailable();
                return;
            }
        }
        OnRewardUnavailable();
    }
}
