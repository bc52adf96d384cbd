/*
 * Shows and toggles the auto-save setting. On enable it redraws from the stored GameSave flag, and
 * a click flips that flag. Turning auto-save on only sticks when the local social user is signed
 * in; otherwise it falls back to the disabled state with a sign-in message.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Auto save button.
/// </summary>
public class AutoSaveButton : MonoBehaviour
{
    /// <summary>
    /// The check image.
    /// </summary>
    [SerializeField]
    private GameObject check;

    /// <summary>
    /// The autosave text.
    /// </summary>
    [SerializeField]
    private Text autosaveText;

    /// <summary>
    /// Refreshes the auto save status when the button is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (GameSave.AutoSaveEnabled)
        {
            // Passing the current sign-in state means a stored enabled flag is cleared here if the
            // user is no longer signed in.
            AutoSaveEnabled(Social.localUser.authenticated);
        }
        else
        {
            AutoSaveDisabled(Social.localUser.authenticated);
        }
    }

    /// <summary>
    /// Executed when player click.
    /// </summary>
    public void OnAutoSaveClicked()
    {
        // The toggle reads the saved flag, so the next state always comes from GameSave rather
        // than from the check mark.
        if (GameSave.AutoSaveEnabled)
        {
            AutoSaveDisabled(Social.localUser.authenticated);
        }
        else
        {
            AutoSaveEnabled(Social.localUser.authenticated);
        }
    }

    /// <summary>
    /// Executed when [auto save enabled].
    /// </summary>
    /// <param name="loggedInSocial">If set to <c>true</c> logged in social.</param>
    protected virtual void AutoSaveEnabled(bool loggedInSocial)
    {
        if (loggedInSocial)
        {
            // The flag is written only after sign-in is confirmed.
            GameSave.AutoSaveEnabled = true;
            check.SetActive(true);
            autosaveText.text = CalviNor.Localization.Get("txt_autosave_enabled");
        }
        else
        {
            // Passing false picks the message asking the user to sign in instead of the plain
            // disabled text.
            AutoSaveDisabled(false);
        }
    }

    /// <summary>
    /// Executed when [auto save disabled].
    /// </summary>
    /// <param name="loggedInSocial">If set to <c>true</c> logged in social.</param>
    protected virtual void AutoSaveDisabled(bool loggedInSocial)
    {
        GameSave.AutoSaveEnabled = false;
        check.SetActive(false);
        if (loggedInSocial)
        {
            autosaveText.text = CalviNor.Localization.Get("txt_autosave_disabled");
        }
        else
        {
            autosaveText.text = CalviNor.Localization.Get("txt_autosave_disabled_social_google");
        }
    }
}
