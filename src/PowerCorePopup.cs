/*
 * A popup with four cross-fading pages (main, hero, fail, reward) that share one title and one
 * back button. InitPopup resets the main page, hides the back button, adjusts the layout for the
 * game language and then calls SwitchPage with MainPage. SwitchPage fades the chosen page in and
 * the current one out. For any page other than the main one, it fills the page through
 * SetPageImages with the given id and sets the title. BackAction and BackToMain return to the main
 * page, and back closes the popup only from the main page.
 */
using CalviNor;
using CalviNor.UIAnimation;
using UnityEngine;
using UnityEngine.UI;

public class PowerCorePopup : SimplePopup
{
    /// <summary>
    /// Values double as indexes into powerCorePopupPages, so the array must follow this order:
    /// MainPage 0, HeroPage 1, FailPage 2, RewardPage 3.
    /// </summary>
    public enum PowerCorePopupPage
    {
        MainPage,
        HeroPage,
        FailPage,
        RewardPage
    }

    [SerializeField]
    private UITweenFadeCrossAnimation[] powerCorePopupPages;

    [SerializeField]
    private ScrollRectHandler scrollview;

    [SerializeField]
    private GameObject backButton;

    [SerializeField]
    private GameObject rewardGroup;

    [SerializeField]
    private GameObject logoGroup;

    [SerializeField]
    private GameObject cardGroup;

    [SerializeField]
    private RectTransform contentSize;

    /// <summary>
    /// SwitchPage compares against this page so it does not re-fade the page already shown.
    /// </summary>
    protected PowerCorePopupPage currentPage;

    /// <summary>
    /// Starts true to match the layout with the logo shown, so ShowHideLogo moves the groups only
    /// when the language side actually changes.
    /// </summary>
    private bool logoOn = true;

    [SerializeField]
    private UILocalize Title;

    public PowerCorePopupPage CurrentPage
    {
        get
        {
            return currentPage;
        }
        set
        {
            Debug.Log("Set Page: " + value);
            currentPage = value;
        }
    }

    protected override void InitPopup()
    {
        base.InitPopup();
        PowerCoreMainPage.Instance.SetMainPage();
        backButton.SetActive(false);
        ShowHideLogo();
        // If the popup was closed while on another page, this fades back to the main page;
        // otherwise the current page already equals pageIndex and only the click sound plays.
        SwitchPage((int)PowerCorePopupPage.MainPage);
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
        scrollview.SetEnable(true);
    }

    public override void Close()
    {
        // The scroll view is disabled before the base close, and the controller effect runs after
        // it.
        scrollview.SetEnable(false);
        base.Close();
        PowerCoreController.Instance.ExecuteEffect();
    }

    /// <summary>
    /// 前往PowerCoreScaning
    /// </summary>
    public void ScanPowerCore()
    {
        PowerCoreController.Instance.OpenPowerCoreScanning();
    }

    /// <summary>
    /// 轉換頁面，id用於設定，獲得相應頁面才需要用到
    /// </summary>
    public void SwitchPage(int pageIndex, int id = -1)
    {
        int i = (int)CurrentPage;
        if (i != pageIndex)
        {
            // An inactive page is activated first so its FadeIn runs on a live object.
            if (!powerCorePopupPages[pageIndex].gameObject.activeSelf)
            {
                powerCorePopupPages[pageIndex].gameObject.SetActive(true);
            }
            powerCorePopupPages[pageIndex].FadeIn();
            powerCorePopupPages[i].FadeOut();

            //首頁是PowerCore
            if (pageIndex == (int)PowerCorePopupPage.MainPage)
            {
                Title.Key = "txt_powercore_title";
                PowerCoreMainPage.Instance.SetMainPage();
                backButton.SetActive(false);
            }
            else
            {
                // The id is passed on to the page setup, for example the hero id for HeroPage or
                // RewardPage.
                SetPageImages(pageIndex, id);
                backButton.SetActive(true);
            }
            CurrentPage = (PowerCorePopupPage)pageIndex;
        }
        // The click sound plays even when the requested page is already shown.
        Singleton<SoundManager>.Instance.Play("UIButtonClick");
    }

    public override void BackAction()
    {
        if (CurrentPage == PowerCorePopupPage.MainPage)
        {
            base.BackAction();
        }
        else
        {
            SwitchPage((int)PowerCorePopupPage.MainPage);
        }
    }

    /// <summary>
    /// 根據給定的index設置相應頁面
    /// </summary>
    private void SetPageImages(int pageIndex, int id)
    {
        switch (pageIndex)
        {
            case (int)PowerCorePopupPage.HeroPage:
                PowerCoreHeroPage.Instance.SetHeroPage(id);
                Title.Key = PowerCoreHeroPage.Instance.HeroName;
                break;

            case (int)PowerCorePopupPage.FailPage:
                PowerCoreFailPage.Instance.SetFailPage(id);
                Title.Key = "Failed";
                break;

            case (int)PowerCorePopupPage.RewardPage:
                PowerCoreRewardPage.Instance.SetRewardPage(id);
                Title.Key = "Reward";
                break;
        }
    }

    public void GetReward()
    {
        BackToMain();
    }

    /// <summary>
    /// 回傳首頁
    /// </summary>
    public void BackToMain()
    {
        SwitchPage((int)PowerCorePopupPage.MainPage);
    }

    /// <summary>
    /// In a non-English language the logo is hidden, rewardGroup moves up 100, cardGroup moves down
    /// 100 and the content height shrinks by 200; English reverses all four. The logoOn guard makes
    /// repeated calls in the same language do nothing, so the offsets never stack.
    /// </summary>
    public void ShowHideLogo()
    {
        if(GameSave.GameLanguage != "English" && logoOn)
        {
            logoGroup.SetActive(false);
            rewardGroup.transform.localPosition = new Vector3(rewardGroup.transform.localPosition.x, rewardGroup.transform.localPosition.y + 100f, rewardGroup.transform.localPosition.z);
            cardGroup.transform.localPosition = new Vector3(cardGroup.transform.localPosition.x, cardGroup.transform.localPosition.y - 100f, cardGroup.transform.localPosition.z);
            contentSize.SetHeight(contentSize.GetHeight() - 200);
            logoOn = false;
        }
        else if(GameSave.GameLanguage == "English" && !logoOn)
        {
            logoGroup.SetActive(true);
            rewardGroup.transform.localPosition = new Vector3(rewardGroup.transform.localPosition.x, rewardGroup.transform.localPosition.y - 100f, rewardGroup.transform.localPosition.z);
            cardGroup.transform.localPosition = new Vector3(cardGroup.transform.localPosition.x, cardGroup.transform.localPosition.y + 100f, cardGroup.transform.localPosition.z);
            contentSize.SetHeight(contentSize.GetHeight() + 200);
            logoOn = true;
        }
    }

}
