/*
 * A settings popup with eight cross-fading pages indexed by SettingPage. SwitchPage fades between
 * pages and tracks currentPage. It refreshes the statistics whenever that page is chosen and hooks
 * the news web view to the What's New fade-in. whatsNewClosed fires whenever What's New stops
 * being shown, either by switching away from it or by closing while it is current. PopupDidShow
 * saves the game and enables scrolling.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : SimplePopup
{
    /// <summary>
    /// Values index settingPages, so the array must follow this order.
    /// </summary>
    public enum SettingPage
    {
        MainPage,
        Language,
        Statistics,
        Tutorial,
        CloudSave,
        Facebook,
        WhatsNew,
        Credits
    }

    public delegate void PageChangeEvent();

    public event PageChangeEvent whatsNewClosed;

    [SerializeField]
    private CalviNor.UIAnimation.UITweenFadeCrossAnimation[] settingPages;

    [SerializeField]
    private ScrollRectHandler scrollview;

    [SerializeField]
    private Text versionNumber;

    private SettingPage currentPage;

    public override void Close()
    {
        scrollview.SetEnable(false);
        if (currentPage == SettingPage.WhatsNew)
        {
            if (whatsNewClosed != null)
            {
                whatsNewClosed.Invoke();
            }
        }
        base.Close();
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
        GameSave.Save();
        scrollview.SetEnable(true);
    }

    protected override void InitPopup()
    {
        base.InitPopup();
        // The version text is set only at log level IGNORE; otherwise the prefab's text stays.
        if (CalviNor.Debug.LogLevel == CalviNor.Debug.LogLevelSetting.IGNORE)
        {
            versionNumber.text = string.Format("Version {0} ({1})", CurrentBundleVersion.version, CurrentBundleVersion.buildNumber);
        }
    }

    public void SwitchPage(int pageIndex)
    {
        int i = (int)currentPage;
        // The event fires when the current page was What's New and pageIndex is a different
        // page.
        if (i == (int)SettingPage.WhatsNew && i != pageIndex)
        {
            if (whatsNewClosed != null)
            {
                whatsNewClosed.Invoke();
            }
        }
        if (i != pageIndex)
        {
            if (!settingPages[pageIndex].gameObject.activeSelf)
            {
                settingPages[pageIndex].gameObject.SetActive(true);
            }
            settingPages[pageIndex].FadeIn();
            settingPages[i].FadeOut();
            currentPage = (SettingPage)pageIndex;
        }

        // Statistics are refreshed every time the page is chosen, even if it is already current.
        if (pageIndex == (int)SettingPage.Statistics)
        {
            StatisticsUpdate.Instance.setStatistics();
        }

        if (pageIndex == (int)SettingPage.WhatsNew)
        {
            // Index 6 is WhatsNew, and clearing the listeners first keeps repeated visits from
            // stacking NewsPageOpened handlers.
            settingPages[6].OnFadeInCompleted.RemoveAllListeners();
            settingPages[6].OnFadeInCompleted.AddListener(SettingUIWebView.Instance.NewsPageOpened);
        }

        Singleton<SoundManager>.Instance.Play("UIButtonClick");
    }

    /// <summary>
    /// From a subpage, back returns to the main page; from the main page it closes the popup.
    /// </summary>
    public override void BackAction()
    {
        if (currentPage == SettingPage.MainPage)
        {
            base.BackAction();
        }
        else
        {
            SwitchPage((int)SettingPage.MainPage);
        }
    }

    public void ShowCredits()
    {
        PluginWrapper.Instance.ShowCredits();
    }
}
