/*
 * Backs the settings screen. Button handlers hand work to PluginWrapper, SoundManager,
 * VoiceOverController and PopupManager, and store each choice in GameSave. Each audio or
 * notification button has two ImageSetters, one on the button and one on its first child.
 * setButtonsOnStart resolves them in Start and sets them from the saved flags, and the toggle
 * handlers then keep them in sync. A second pair of sprites marks which of the update or event web
 * views is the current tab, and it is reset when the settings popup reports that the what's-new
 * view closed.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class SettingMenu : MonoBehaviour
{
    [SerializeField]
    private SettingPopup settingPopup;

    [SerializeField]
    private GameObject musicButton;

    [SerializeField]
    private GameObject sfxButton;

    [SerializeField]
    private GameObject voButton;

    [SerializeField]
    private GameObject notificationButton;

    [SerializeField]
    private Toggle musicToggle;

    [SerializeField]
    private Toggle sfxToggle;

    [SerializeField]
    private Toggle voToggle;

    [SerializeField]
    private Image eventButtonImage;

    [SerializeField]
    private Image updateButtonImage;

    [SerializeField]
    private Sprite blueButton;

    [SerializeField]
    private Sprite grayButton;

    /// <summary>
    /// These stay null until setButtonsOnStart runs, so the toggle handlers depend on Start having
    /// already run.
    /// </summary>
    private ImageSetter musicButtonImage;
    private ImageSetter musicButtonStop;
    private ImageSetter sfxButtonImage;
    private ImageSetter sfxButtonStop;
    private ImageSetter voButtonImage;
    private ImageSetter voButtonStop;
    private ImageSetter notificationButtonImage;
    private ImageSetter notificationButtonStop;

    private void Start()
    {
        // The setters are resolved first because assigning isOn raises the toggle's onValueChanged
        // when the value changes, and any handler reached that way touches these fields.
        setButtonsOnStart();
        musicToggle.isOn = GameSave.MusicOn;
        sfxToggle.isOn = GameSave.SfxOn;
        voToggle.isOn = GameSave.VoiceOverOn;
    }

    private void OnEnable()
    {
        // The subscription is added in OnEnable and removed in OnDisable, so enabling the menu
        // repeatedly never stacks duplicate handlers.
        settingPopup.whatsNewClosed += WhatsNewClosed;
    }

    private void OnDisable()
    {
        settingPopup.whatsNewClosed -= WhatsNewClosed;
    }

    /// <summary>
    /// Show customer support view.
    /// </summary>
    public void ShowCustomerSupport()
    {
        PluginWrapper.Instance.ShowCustomerSupport();
    }

    /// <summary>
    /// Show privacy policy.
    /// </summary>
    public void ShowPrivacyPolicy()
    {
        PluginWrapper.Instance.ShowPrivacyPolicy();
    }

    /// <summary>
    /// Show more apps on Android Play Store / iOS App Store.
    /// </summary>
    public void ShowMoreApps()
    {
        PluginWrapper.Instance.ShowMoreApps();
    }

    /// <summary>
    /// Show tutorial popup.
    /// </summary>
    public void ShowTutorial()
    {
        PluginWrapper.Instance.ShowTutorial();
    }

    /// <summary>
    /// Restore IAP purchase.
    /// </summary>
    public void RestorePurchase()
    {
        // Plugin method : Restore IAP
        PluginWrapper.Instance.PurchaseRestore();
    }

    /// <summary>
    /// Show story page.
    /// </summary>
    public void ShowStory()
    {
        PluginWrapper.Instance.ShowStory();
    }

    /// <summary>
    /// Show Facebook Page.
    /// </summary>
    public void ShowFBPage()
    {
        PluginWrapper.Instance.ShowFBPage();
    }

    /// <summary>
    /// Change languages.
    /// </summary>
    /// <param name="language"></param>
    public void ChangeLanguages(string language)
    {
        // The runtime language, the saved preference and the plugin's news links are all updated
        // from the same string, so they stay consistent.
        Localization.language = language;
        GameSave.GameLanguage = language;
        PluginWrapper.Instance.SetNewsLinks(language);
    }
    /// <summary>
    /// Toggle background music on/off.
    /// </summary>
    /// <param name="isOn"></param>
    public void ToggleMusic(bool isOn)
    {
        // Audio is switched first, then both images of the button are shown as Normal when on and
        // Deactive when off.
        SoundManager.Instance.ToggleMusic(isOn);
        if (isOn)
        {
            musicButtonImage.SetStatus(ButtonStatus.Normal);
            musicButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            musicButtonImage.SetStatus(ButtonStatus.Deactive);
            musicButtonStop.SetStatus(ButtonStatus.Deactive);
        }
    }

    /// <summary>
    /// Toggle sfx on/off.
    /// </summary>
    /// <param name="isOn"></param>
    public void ToggleSfx(bool isOn)
    {
        SoundManager.Instance.ToggleSFX(isOn);
        if (isOn)
        {
            sfxButtonImage.SetStatus(ButtonStatus.Normal);
            sfxButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            sfxButtonImage.SetStatus(ButtonStatus.Deactive);
            sfxButtonStop.SetStatus(ButtonStatus.Deactive);
        }
    }

    /// <summary>
    /// Toggle vo on/off.
    /// </summary>
    /// <param name="isOn"></param>
    public void ToggleVO(bool isOn)
    {
        VoiceOverController.Instance.ToggleVO(isOn);
        if (isOn)
        {
            voButtonImage.SetStatus(ButtonStatus.Normal);
            voButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            voButtonImage.SetStatus(ButtonStatus.Deactive);
            voButtonStop.SetStatus(ButtonStatus.Deactive);
        }
    }

    /// <summary>
    /// Toggle push notification on/off.
    /// </summary>
    public void ToggleNotification()
    {
        // The saved flag decides the direction, not a parameter. Turning notifications off takes
        // effect at once.
        if (GameSave.NotificationOn)
        {
            notificationButtonImage.SetStatus(ButtonStatus.Deactive);
            notificationButtonStop.SetStatus(ButtonStatus.Deactive);
            GameSave.NotificationOn = false;
        }
        else
        {
            // Turning notifications on happens only inside the callback passed to the math gate
            // popup, so the flag and images change only when that callback runs.
            PopupManager.Instance.HandleShowMathGatePopup(
                () =>
                {
                    notificationButtonImage.SetStatus(ButtonStatus.Normal);
                    notificationButtonStop.SetStatus(ButtonStatus.Normal);
                    GameSave.NotificationOn = true;
                }
            );
        }
    }

    /// <summary>
    /// Each button object must have an ImageSetter on itself and on its first child. GetChild(0)
    /// throws if the child is missing.
    /// </summary>
    private void setButtonsOnStart()
    {
        musicButtonImage = musicButton.GetComponent<ImageSetter>();
        musicButtonStop = musicButton.transform.GetChild(0).GetComponent<ImageSetter>();
        sfxButtonImage = sfxButton.GetComponent<ImageSetter>();
        sfxButtonStop = sfxButton.transform.GetChild(0).GetComponent<ImageSetter>();
        voButtonImage = voButton.GetComponent<ImageSetter>();
        voButtonStop = voButton.transform.GetChild(0).GetComponent<ImageSetter>();
        notificationButtonImage = notificationButton.GetComponent<ImageSetter>();
        notificationButtonStop = notificationButton.transform.GetChild(0).GetComponent<ImageSetter>();

        if (GameSave.MusicOn)
        {
            musicButtonImage.SetStatus(ButtonStatus.Normal);
            musicButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            musicButtonImage.SetStatus(ButtonStatus.Deactive);
            musicButtonStop.SetStatus(ButtonStatus.Deactive);
        }

        if (GameSave.SfxOn)
        {
            sfxButtonImage.SetStatus(ButtonStatus.Normal);
            sfxButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            sfxButtonImage.SetStatus(ButtonStatus.Deactive);
            sfxButtonStop.SetStatus(ButtonStatus.Deactive);
        }

        if (GameSave.VoiceOverOn)
        {
            voButtonImage.SetStatus(ButtonStatus.Normal);
            voButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            voButtonImage.SetStatus(ButtonStatus.Deactive);
            voButtonStop.SetStatus(ButtonStatus.Deactive);
        }

        if (GameSave.NotificationOn)
        {
            notificationButtonImage.SetStatus(ButtonStatus.Normal);
            notificationButtonStop.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            notificationButtonImage.SetStatus(ButtonStatus.Deactive);
            notificationButtonStop.SetStatus(ButtonStatus.Deactive);
        }
    }

    /// <summary>
    /// Show news
    /// </summary>
    public void ShowNews()
    {
        PluginWrapper.Instance.ShowNews();
    }

    public void OpenUpdateWebview()
    {
        // Without a network the call does nothing, and the tab sprites stay as they were.
        if (PluginWrapper.Instance.IsNetworkAvailable)
        {
            SettingUIWebView.Instance.ShowUpdateWebview();
            // Blue marks the selected tab and gray the other, the reverse of OpenEventWebview.
            updateButtonImage.sprite = blueButton;
            eventButtonImage.sprite = grayButton;
        }
    }

    public void OpenEventWebview()
    {
        if (PluginWrapper.Instance.IsNetworkAvailable)
        {
            SettingUIWebView.Instance.ShowEventWebview();
            updateButtonImage.sprite = grayButton;
            eventButtonImage.sprite = blueButton;
        }
    }

    public void WhatsNewClosed()
    {
        // Restores the update tab highlight, as OpenUpdateWebview does, without opening a web
        // view.
        updateButtonImage.sprite = blueButton;
        eventButtonImage.sprite = grayButton;
    }
}
