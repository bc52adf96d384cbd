/*
 * Bingo event popup that shows the bingo point balance, refreshes it on each special-event
 * currency increase, and closes itself when a new in-game day starts. Showing plays the main
 * menu's new-line animation and prize update and enables scrolling. Closing disables scrolling and
 * returns the menu switcher to page 0, so the next opening starts on the main page.
 */
using CalviNor;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BingoPopup : SimplePopup
{
    [SerializeField]
    protected BingoMainMenu mainMenu;

    [SerializeField]
    protected TextMeshProUGUI currency;

    [SerializeField]
    protected ScrollRectHandler scrollHandler;

    [SerializeField]
    private MenuSwitcher menuSwitch;

    [SerializeField]
    private BingoPrizePage prizePage;


    protected void OnEnable()
    {
        // The argument is ignored; the call just fills the label straight away.
        OnSpecialEventCurrencyIncrease(0);
        ActionController.OnSpecialEventCurrencyIncrease += OnSpecialEventCurrencyIncrease;
        InGameTimer.OnNewDay += OnNewDay;
    }

    private void OnNewDay(DateTime date)
    {
        Close();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ActionController.OnSpecialEventCurrencyIncrease -= OnSpecialEventCurrencyIncrease;
        InGameTimer.OnNewDay -= OnNewDay;
    }

    protected override void InitPopup()
    {
        base.InitPopup();
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
        mainMenu.NewLineAnimation();
        mainMenu.OnPrizesAdded();
        scrollHandler.SetEnable(true);
    }

    public override void Close()
    {
        scrollHandler.SetEnable(false);
        menuSwitch.Switch(0);
        base.Close();
    }

    private void OnSpecialEventCurrencyIncrease(int n)
    {
        currency.text = GameSave.BingoPoint.ToString();
    }

    public override void BackAction()
    {
        // Back from the prize page returns to page 0 instead of closing.
        if (prizePage.gameObject.activeSelf)
        {
            menuSwitch.Switch(0);
            return;
        }
        Close();
    }
}
