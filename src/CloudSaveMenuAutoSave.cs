/*
 * Extends the auto-save toggle with a timer icon that switches between an enabled and a disabled
 * sprite along with the check mark.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Cloud save menu's auto save behaviour
/// </summary>
public class CloudSaveMenuAutoSave : AutoSaveButton
{
    /// <summary>
    /// The timer enabled.
    /// </summary>
    [SerializeField]
    private Sprite timerEnabled;

    /// <summary>
    /// The timer disabled.
    /// </summary>
    [SerializeField]
    private Sprite timerDisabled;

    /// <summary>
    /// The timer.
    /// </summary>
    [SerializeField]
    private Image timer;

    /// <summary>
    /// Auto save disabled action, change the timer image to disabled.
    /// </summary>
    /// <param name="loggedInSocial">If set to <c>true</c> logged in social.</param>
    protected override void AutoSaveDisabled(bool loggedInSocial)
    {
        timer.sprite = timerDisabled;
        base.AutoSaveDisabled(loggedInSocial);
    }

    /// <summary>
    /// Auto save enabled action, change the timer image to enabled.
    /// </summary>
    /// <param name="loggedInSocial">If set to <c>true</c> logged in social.</param>
    protected override void AutoSaveEnabled(bool loggedInSocial)
    {
        // The sprite is set before the base call. When the user isn't signed in, the base falls
        // back to AutoSaveDisabled, which this class overrides, so the disabled sprite replaces
        // the enabled one.
        timer.sprite = timerEnabled;
        base.AutoSaveEnabled(loggedInSocial);
    }
}
