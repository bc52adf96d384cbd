/*
 * Shows a countdown to the date stored in GameSave.EasterEventEndDate and hides the button when
 * the countdown started in Start runs out. If PluginWrapper reports new event data while the
 * button is enabled, the date is parsed again and the timer restarts. The restarted timer uses the
 * "countdown" format and has no finish callback. Clicking shows the bundle popup.
 */
using System;
using System.Collections;
using CalviNor;
using UnityEngine;

public class BundleButton : MonoBehaviour
{
    [SerializeField]
    private CountDownTMPro timerText;

    private DateTime targetDate;

    private void OnEnable()
    {
        PluginWrapper.OnEventDateReceived += OnEventDateReceived;
    }

    private void OnDisable()
    {
        PluginWrapper.OnEventDateReceived -= OnEventDateReceived;
    }

    private void Start()
    {
        ParseDateTime(GameSave.EasterEventEndDate);

        timerText.FormatType = "countdownSimple";
        timerText.SetCountDown(targetDate, HideButton, "0d 00:00:00");
        timerText.Play();
    }

    private void OnEventDateReceived()
    {
        // An empty date leaves the running countdown untouched.
        if (GameSave.EasterEventEndDate != string.Empty)
        {
            UnityEngine.Debug.Log("EVENT DATA RECIEVED. PARSING ENDDATE: " + GameSave.EasterEventEndDate);
            ParseDateTime(GameSave.EasterEventEndDate);

            timerText.FormatType = "countdown";
            timerText.SetCountDown(targetDate, null, "0d 00:00:00");
            timerText.Play();
        }
        else
        {
            Debug.Log("GS_EasterEventEndDate: " + GameSave.EasterEventEndDate);
        }
    }

    public void OpenBundlePopup()
    {
        Hashtable popupProperty = new Hashtable();
        popupProperty[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.BundleNotificationPopup);
        PopupManager.Instance.ShowPopup(popupProperty);
    }

    /// <summary>
    /// TryParse writes targetDate in both cases; on failure the field becomes DateTime.MinValue.
    /// Both branches return the same field, and callers use targetDate directly.
    /// </summary>
    private DateTime ParseDateTime(string dateTime)
    {
        string formatDateTime = dateTime;

        if (!DateTime.TryParse(formatDateTime, out targetDate))
        {
            return targetDate;
        }
        else
        {
            return targetDate;
        }
    }

    private void HideButton()
    {
        this.gameObject.SetActive(false);
    }
}
