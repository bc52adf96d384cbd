/*
 * Birthday entry screen shown before entering the game. The confirm button starts inactive, and
 * picking a date caches that date and enables the button. EnterGame saves the birthday, sets the
 * plugin's age policy from a check of the date, and closes with an animation that then enters the
 * game.
 */
using CalviNor;
using CalviNor.UIAnimation;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BirthdayPopup : MonoBehaviour
{
    [SerializeField]
    protected DateSelectionView datePicker;

    [SerializeField]
    protected Text selectedDateText;

    [SerializeField]
    protected ImageSetter confirmButton;
    [SerializeField]
    protected GeneralPopupAnimation popupAnimation;

    private bool isEnteredValidBirthday;

    private string cachedBirthday;

    private DateTime cachedDate;

    private void Start()
    {
        confirmButton.SetStatus(ButtonStatus.Deactive);
    }

    public void Show()
    {
        popupAnimation.Show();
    }

    public void SelectDate()
    {
        if (!datePicker.gameObject.activeSelf)
        {
            datePicker.gameObject.SetActive(true);
        }
        datePicker.Show();
    }

    public void OnDateSelected(DateTime dt)
    {
        isEnteredValidBirthday = true;
        cachedDate = dt;
        cachedBirthday = dt.ToString();
        confirmButton.SetStatus(ButtonStatus.Normal);
        // Day and month are padded to two digits, e.g. 05-03-2010.
        selectedDateText.text = $"{dt.Day:00}-{dt.Month:00}-{dt.Year}";
    }

    public void EnterGame()
    {
        // Nothing happens until a date has been chosen.
        if (isEnteredValidBirthday)
        {
            GameSave.IsValidBirthday = true;
            // Saved in the format of DateTime.ToString, which depends on the current culture.
            GameSave.PlayerBirthday = cachedBirthday;
            PluginWrapper.Instance.SetAgePolicyByCOPPA(cachedDate.ValidateDateByStandardCOPPA(13));
            // InitGame's EnterGame is passed as the close callback rather than called directly.
            popupAnimation.Close(SceneInstance<InitGame>.Instance.EnterGame);
        }
    }

    public void ShowTerm()
    {
        PluginWrapper.Instance.ShowTermsOfService();
    }

    public void ShowPrivacyPolicy()
    {
        PluginWrapper.Instance.ShowPrivacyPolicy();
    }
}
