/*
 * Moves the game's ObscuredPrefs values to and from a cloud save and drives the popups around it.
 * A fetch or save request goes through GPGSController and shows a loading popup gated on
 * IsRequestEnd. Results come back through the public ...Did... methods, which raise static events
 * that the protected ...Action handlers are subscribed to. A fetched save is decoded into the
 * result field and summed up in a confirmation popup whose Yes button reloads the scene, while
 * SetGameSave writes a decoded dictionary back into the prefs. GetGameSave builds the other
 * direction: every stored key named in GameSave's typed key arrays, serialized as ASCII JSON.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using System.Text;
using System.Globalization;

public class PGCloudSavedGameManager : CalviNor.Singleton<PGCloudSavedGameManager>
{
    /// <summary>
    /// Signature shared by every static result event; msg carries the payload or error text given
    /// by whoever reports the result.
    /// </summary>
    public delegate void msgCallback(string msg);

    /// <summary>
    /// Static events raised by the matching public methods below; Initialize subscribes this
    /// instance's ...Action handlers to them once.
    /// </summary>
    public static msgCallback FetchSavedGamesDidSuccessEvent;
    public static msgCallback FetchSavedGamesDidFailEvent;
    public static msgCallback FetchSavedGamesDidCancelEvent;
    public static msgCallback SaveGameDataDidSuccessEvent;
    public static msgCallback SaveGameDataDidFailEvent;
    public static msgCallback PlayerNotAuthenticatedEvent;

    /// <summary>
    /// Last fetched save, keyed by pref name with string values; replaced on each successful fetch
    /// and applied by the parameterless SetGameSave.
    /// </summary>
    private Dictionary<string, string> result = new Dictionary<string, string>();

    private PopupPrefab restoreComfirmPopup;
    private PopupPrefab saveComfirmPopup;
    private PopupPrefab failPopup;
    /// <summary>
    /// Guards registerCallbackActions so handlers are added only once; a second += would make each
    /// event run its handler twice.
    /// </summary>
    private bool initialized = false;
    /// <summary>
    /// Read by the loading popup's predicate; the request methods set it false and every ...Action
    /// handler sets it back to true, cancel included.
    /// </summary>
    public static bool IsRequestEnd = true;
    /// <summary>
    /// Set once SetGameSave has written a save into the prefs; nothing in this class clears it.
    /// </summary>
    public static bool IsGameSaveRestored;

    protected PGCloudSavedGameManager() { }


    private void Initialize()
    {
        if (!initialized)
        {
            registerCallbackActions();
            initialized = true;
        }
    }

    /// <summary>
    /// Virtual so a subclass can add or replace subscriptions; it runs only through Initialize.
    /// </summary>
    protected virtual void registerCallbackActions()
    {
        FetchSavedGamesDidSuccessEvent += FetchSavedGamesDidSuccessAction;
        FetchSavedGamesDidFailEvent += FetchSavedGamesDidFailAction;
        FetchSavedGamesDidCancelEvent += FetchSavedGamesDidCancelAction;
        SaveGameDataDidSuccessEvent += SaveGameDataDidSuccessAction;
        SaveGameDataDidFailEvent += SaveGameDataDidFailAction;
        PlayerNotAuthenticatedEvent += PlayerNotAuthenticatedAction;
    }

    /// <summary>
    /// Request fetch saved game data
    /// </summary>
    public void FetchSavedGames()
    {
        // Handlers have to be subscribed before the login request can report a result.
        Initialize();
        SceneInstance<GPGSController>.Instance.LoginInWithAction(GPGSAction.LoadSave);
        IsRequestEnd = false;
        // The popup gets a predicate instead of a value, so it sees IsRequestEnd change when a
        // handler ends the request.
        SceneInstance<CalviNor.PopupManager>.Instance.ShowAdvanceLoadingPopup(() => { return IsRequestEnd; }, 10);
    }

    /// <summary>
    /// Decode saved game data from string to dictionary
    /// </summary>
    /// <param name="data">format as string</param>
    /// <returns>format as dictionary</returns>
    public Dictionary<string, string> DecryptSavedGame(string data)
    {
        byte[] byteArray = Encoding.ASCII.GetBytes(data);
        return DeserializeGameSave(byteArray);
    }

    /// <summary>
    /// Writes the given dictionary into the prefs by the same rules as SetGameSave, including
    /// deleting listed keys it lacks.
    /// </summary>
    public void ApplySavedGame(Dictionary<string, string> data)
    {
        SetGameSave(data);
    }


    /// <summary>
    /// GameSave.Save is called before the prefs are read, so whatever it writes is part of the
    /// returned JSON bytes.
    /// </summary>
    public byte[] GetGameSave()
    {
        GameSave.Save();
        var dic = GetGameSaveDictionary();
        return SerializeGameSave(dic);
    }

    /// <summary>
    /// Request save game in cloud
    /// </summary>
    public void SaveGameData()
    {
        Initialize();
        // Local time in the current culture's default format, set before the login request is
        // made.
        GameSave.SaveTime = DateTime.Now.ToString();
        Debug.Log("SavingAndroidCloud");
        SceneInstance<GPGSController>.Instance.LoginInWithAction(GPGSAction.SaveGame);
        IsRequestEnd = false;
        SceneInstance<CalviNor.PopupManager>.Instance.ShowAdvanceLoadingPopup(() => { return IsRequestEnd; }, 10);
    }

    /// <summary>
    /// Only asks; the save itself starts from the popup's Yes button through UploadToCloud.
    /// </summary>
    public void AskForSaveGame()
    {
        SaveToCloudPopup();
    }

    /// <summary>
    /// Entry point for a finished fetch: msg is the saved-game JSON text that the subscribed
    /// handler decodes; the event fires before the log and the analytics event.
    /// </summary>
    public virtual void FetchSavedGamesDidSuccess(string msg)
    {
        if (FetchSavedGamesDidSuccessEvent != null)
        {
            FetchSavedGamesDidSuccessEvent(msg);
        }
        Debug.Log("Fetch success: " + msg);
        PluginWrapper.Instance.LogFlurryEvent("Load_Cloud_Data", null);
    }

    public virtual void FetchSavedGamesDidFail(string msg)
    {
        if (FetchSavedGamesDidFailEvent != null)
        {
            FetchSavedGamesDidFailEvent(msg);
        }
        Debug.Log("Fetch fail: " + msg);
    }

    /// <summary>
    /// Cancel raises its own event but logs the same text as a failure.
    /// </summary>
    public virtual void FetchSavedGamesDidCancel(string msg)
    {
        if (FetchSavedGamesDidCancelEvent != null)
        {
            FetchSavedGamesDidCancelEvent(msg);
        }
        Debug.Log("Fetch fail: " + msg);
    }

    public virtual void SaveGameDataDidSuccess(string msg)
    {
        if (SaveGameDataDidSuccessEvent != null)
        {
            SaveGameDataDidSuccessEvent(msg);
        }
        Debug.Log("save success: " + msg);
        PluginWrapper.Instance.LogFlurryEvent("Save_Cloud_Data", null);
    }

    public virtual void SaveGameDataDidFail(string msg)
    {
        if (SaveGameDataDidFailEvent != null)
        {
            SaveGameDataDidFailEvent(msg);
        }
        Debug.Log("save fail: " + msg);
    }

    /// <summary>
    /// Raised when sign-in fails; the handler shows the authentication variant of the fail popup.
    /// </summary>
    public virtual void PlayerNotAuthenticated(string msg)
    {
        if (PlayerNotAuthenticatedEvent != null)
        {
            PlayerNotAuthenticatedEvent(msg);
        }
        Debug.Log("player not autheticated: " + msg);
    }

    public void SetGameSave()
    {
        SetGameSave(result);
    }

    /// <summary>
    /// Replaces rather than merges: SetValue deletes every listed key missing from saveData, so a
    /// save without a key clears that pref on this device.
    /// </summary>
    private void SetGameSave(Dictionary<string, string> saveData)
    {
        Debug.Log("#Cloud: Data Set: " + saveData.Count);
        // int, long and bool use the framework TryParse in the current culture, while double and
        // float go through the invariant-culture converters below.
        SetValue<int>(GameSave.IntKey, ObscuredPrefs.SetInt, int.TryParse, saveData);
        SetValue<long>(GameSave.LongKey, ObscuredPrefs.SetLong, long.TryParse, saveData);
        SetValue<string>(GameSave.StringKey, ObscuredPrefs.SetString, StringConvert, saveData);
        SetValue<double>(GameSave.DoubleKey, ObscuredPrefs.SetDouble, DoubleConvert, saveData);
        SetValue<float>(GameSave.FloatKey, ObscuredPrefs.SetFloat, FloatConvert, saveData);
        SetValue<bool>(GameSave.BoolKey, ObscuredPrefs.SetBool, bool.TryParse, saveData);
        IsGameSaveRestored = true;
    }

    private Dictionary<string, object> GetGameSaveDictionary()
    {
        var saveData = new Dictionary<string, object>();
        // Types are read in this fixed order and AddValue skips keys already added, so a key
        // listed under more than one type keeps the first type's value.
        AddValue<int>(GameSave.IntKey, ObscuredPrefs.GetInt, ref saveData);
        AddValue<long>(GameSave.LongKey, ObscuredPrefs.GetLong, ref saveData);
        AddValue<string>(GameSave.StringKey, ObscuredPrefs.GetString, ref saveData);
        AddValue<double>(GameSave.DoubleKey, ObscuredPrefs.GetDouble, ref saveData);
        AddValue<float>(GameSave.FloatKey, ObscuredPrefs.GetFloat, ref saveData);
        AddValue<bool>(GameSave.BoolKey, ObscuredPrefs.GetBool, ref saveData);
        return saveData;
    }

    /// <summary>
    /// Only keys present in ObscuredPrefs are added, so unset prefs are left out of the snapshot
    /// and are deleted again when that snapshot is restored.
    /// </summary>
    private void AddValue<T>(string[] array, GetFunction<T> Get, ref Dictionary<string, object> dic)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (!dic.ContainsKey(array[i]) && ObscuredPrefs.HasKey(array[i]))
            {
                dic.Add(array[i], Get(array[i]));
            }
        }
    }

    /// <summary>
    /// A listed key found in data and convertible is written; found but unparsable, it is left as
    /// it was; absent, it is deleted. Example: with int keys GOLD and LEVEL and data {"GOLD":"12"},
    /// GOLD becomes 12 and LEVEL is removed, while "12a" for GOLD would leave GOLD untouched.
    /// </summary>
    private void SetValue<T>(string[] array, SetFunction<T> Set, ConvertFuntion<T> Converter, Dictionary<string, string> data)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (data.ContainsKey(array[i]))
            {
                T value;
                if (Converter(data[array[i]], out value))
                {
                    Set(array[i], value);
                }
            }
            else
            {
                ObscuredPrefs.DeleteKey(array[i]);
            }
        }
    }

    /// <summary>
    /// Adapter with the TryParse shape so strings fit SetValue; it never fails.
    /// </summary>
    private bool StringConvert(string input, out string output)
    {
        output = input;
        return true;
    }

    private bool DoubleConvert(string input, out double output)
    {
        // Invariant culture matches the dot decimal and exponent forms JSON uses, so "1.5E+20"
        // parses even on a device whose culture uses a comma separator; AllowThousands also
        // accepts "1,000.5".
        return double.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out output);
    }

    private bool FloatConvert(string input, out float output)
    {
        return float.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out output);
    }

    /// <summary>
    /// Values keep their JSON types here (numbers, booleans, strings), while DeserializeGameSave
    /// reads them all back as strings.
    /// </summary>
    private byte[] SerializeGameSave(Dictionary<string, object> data)
    {
        string json = JsonConvert.SerializeObject(data);
        return Encoding.ASCII.GetBytes(json);
    }

    private Dictionary<string, string> DeserializeGameSave(byte[] data)
    {
        var json = Encoding.ASCII.GetString(data);
        return JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
    }

    protected virtual void FetchSavedGamesDidSuccessAction(string msg)
    {
        IsRequestEnd = true;

        // The decoded save stays in result for the parameterless SetGameSave; nothing is written
        // to the prefs yet.
        result = DecryptSavedGame(msg);
        double cashAmount;
        // Missing or unparsable currency fields fall back to 0, so the summary is built even from
        // a partial save.
        if (!result.ContainsKey("MAIN_CURRENCY") || !DoubleConvert(result["MAIN_CURRENCY"], out cashAmount))
        {
            cashAmount = 0;
        }
        long premiumAmount;
        if (!result.ContainsKey("PREMIUM_CURRENCY") || !long.TryParse(result["PREMIUM_CURRENCY"], out premiumAmount))
        {
            premiumAmount = 0;
        }
        long specailAmount;
        if (!result.ContainsKey("RELICS_CURRENCY") || !long.TryParse(result["RELICS_CURRENCY"], out specailAmount))
        {
            specailAmount = 0;
        }

        int level;
        // The stored round count is shown one higher: "4" displays stage 5, and a missing or bad
        // value shows 1.
        if (result.ContainsKey("TOTAL_ROUND") && int.TryParse(result["TOTAL_ROUND"], out level))
        {
            level++;
        }
        else
        {
            level = 1;
        }
        
        float totalArtifactDamageModifier;
        if (!result.ContainsKey("TOTAL_ARTIFACT_DAMAGE_MODIFIER") 
            || !FloatConvert(result["TOTAL_ARTIFACT_DAMAGE_MODIFIER"], out totalArtifactDamageModifier))
        {
            totalArtifactDamageModifier = 0;
        }

        // Fields that are not parsed are shown as stored, with SAVE_TIME falling back to "-" and
        // PRESTIGE_TIMES to "0".
        string description = CalviNor.Localization.Get("txt_cloud_save_time") + " : " + (result.ContainsKey("SAVE_TIME") ? result["SAVE_TIME"] : "-") + "\n";
        description += CalviNor.Localization.Get("txt_stage") + " : " + level.ToString() + "\n";
        description += CalviNor.Localization.Get("txt_normal_currency_name") + " : " + cashAmount.ToDecimalDisplay() + "\n";
        description += CalviNor.Localization.Get("txt_premium_currency_name") + " : " + premiumAmount.ToDecimalDisplay() + "\n";
        description += CalviNor.Localization.Get("txt_relic_currency_name") + " : " + specailAmount.ToDecimalDisplay() + "\n";
        description += string.Format("{0} ({1}) : {2}\n", CalviNor.Localization.Get("txt_all_damage"), CalviNor.Localization.Get("txt_artifacts"), totalArtifactDamageModifier.ToPercentage());
        description += CalviNor.Localization.Get("txt_total_prestiges") + " : " + (result.ContainsKey("PRESTIGE_TIMES") ? result["PRESTIGE_TIMES"] : "0") + "\n";

        // The player confirms here before DownloadFromCloud reloads the scene.
        LoadFromCloudPopup(description);
    }

    protected virtual void FetchSavedGamesDidFailAction(string msg)
    {
        IsRequestEnd = true;

        // isApple is false, so the Android text is used with msg formatted into it.
        ShowCloudSaveFail(false, (int)CloudSaveFailType.Download, msg);
    }

    protected virtual void FetchSavedGamesDidCancelAction(string msg)
    {
        IsRequestEnd = true;
    }

    protected virtual void SaveGameDataDidSuccessAction(string msg)
    {
        // Recorded only on success, in local time, before the request is marked ended.
        GameSave.LastCloudUpdate = DateTime.Now.ToString();
        IsRequestEnd = true;

        ShowCloudSaveSuccess();
    }

    protected virtual void SaveGameDataDidFailAction(string msg)
    {
        IsRequestEnd = true;

        ShowCloudSaveFail(false, (int)CloudSaveFailType.Upload, msg);
    }

    protected virtual void PlayerNotAuthenticatedAction(string msg)
    {
        IsRequestEnd = true;
        ShowCloudSaveFail(false, (int)CloudSaveFailType.Autheticated, msg);
    }

    /// <summary>
    /// Apple texts are set as raw keys, while the Android ones are localized first with msg put in
    /// at {0}; a failType matching none of the three sets no description.
    /// </summary>
    public void ShowCloudSaveFail(bool isApple, int failType, string msg = null)
    {
        var data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<CalviNor.PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        data[PopupProperty.Title] = "txt_cloud_save";
        if(failType == (int)CloudSaveFailType.Download)
        {
            if(isApple)
                data[PopupProperty.Description] = "txt_download_cloud_save_fail_desc_ios";
            else
                data[PopupProperty.Description] = string.Format(CalviNor.Localization.Get("txt_download_cloud_save_fail_desc_android"), msg);
        }
        else if(failType == (int)CloudSaveFailType.Upload)
        {
            if (isApple)
                data[PopupProperty.Description] = "txt_upload_cloud_save_fail_desc_ios";
            else
                data[PopupProperty.Description] = string.Format(CalviNor.Localization.Get("txt_upload_cloud_save_fail_desc_android"), msg);
        }
        else if (failType == (int)CloudSaveFailType.Autheticated)
        {
            if (isApple)
                data[PopupProperty.Description] = "txt_player_not_authenticated_desc";
            else
                data[PopupProperty.Description] = string.Format(CalviNor.Localization.Get("txt_player_not_authenticated_desc_android"), msg);
        }
        // The OK button carries no action.
        data[PopupProperty.ConfirmButton] = new CalviNor.ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100, 0));
        SceneInstance<CalviNor.PopupManager>.Instance.ShowPopup(data);
    }
    public void ShowCloudSaveSuccess()
    {
        var data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<CalviNor.PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        data[PopupProperty.Title] = "txt_cloud_save";
        data[PopupProperty.Description] = "txt_upload_cloud_save_success_desc";
        data[PopupProperty.ConfirmButton] = new CalviNor.ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100, 0));
        SceneInstance<CalviNor.PopupManager>.Instance.ShowPopup(data);
    }

    /// <summary>
    /// Yes runs UploadToCloud; Cancel carries no action.
    /// </summary>
    public void SaveToCloudPopup()
    {
        var data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<CalviNor.PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        data[PopupProperty.Title] = "txt_cloud_save";
        data[PopupProperty.Description] = "txt_cloud_save_overwrite_warning";
        data[PopupProperty.ConfirmButton] = new CalviNor.ButtonFormat("txt_yes", UploadToCloud, SpriteAlignment.BottomRight, false, new Vector3(-150, 100, 0));
        data[PopupProperty.DismissButton] = new CalviNor.ButtonFormat("txt_cancel", null, SpriteAlignment.BottomLeft, false, new Vector3(150, 100, 0));
        SceneInstance<CalviNor.PopupManager>.Instance.ShowPopup(data);
    }

    public void LoadFromCloudPopup(string description)
    {
        var data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<CalviNor.PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        data[PopupProperty.Title] = "txt_cloud_save";
        // The warning is localized here and the fetch handler's summary follows after a blank
        // line.
        data[PopupProperty.Description] = CalviNor.Localization.Get("txt_cloud_save_download_warning") +"\n\n"+ description;
        data[PopupProperty.ConfirmButton] = new CalviNor.ButtonFormat("txt_yes", DownloadFromCloud, SpriteAlignment.BottomRight, false, new Vector3(-150, 100, 0));
        data[PopupProperty.DismissButton] = new CalviNor.ButtonFormat("txt_cancel", null, SpriteAlignment.BottomLeft, false, new Vector3(150, 100, 0));
        SceneInstance<CalviNor.PopupManager>.Instance.ShowPopup(data);
    }


    /// <summary>
    /// Starts the save through SaveGameData, which also shows the loading popup, then logs the
    /// analytics event.
    /// </summary>
    public void UploadToCloud()
    {
        SaveGameData();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound, 100));
        PluginWrapper.Instance.LogFlurryEvent("Upload_to_Cloud", null);
        Debug.Log("Upload to cloud");
    }
    private void DownloadFromCloud()
    {
        // This method does not write result into the prefs; it only loads the "Reload" scene and
        // logs.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Reload");
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound, 100));
        PluginWrapper.Instance.LogFlurryEvent("Download_from_Cloud", null);
        Debug.Log("Download from cloud");
    }
}
