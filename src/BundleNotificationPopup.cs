/*
 * Bundle promotion popup with a countdown to the event end date stored in
 * GameSave.EasterEventEndDate. The countdown starts on init with the simple format. It restarts
 * with the full format whenever the plugin reports an event date while the popup is enabled.
 * GoToStore switches to the shop's effect tab, scrolls its table to the top, closes, and logs an
 * analytics event with rounded stage and prestige counts.
 */
using CalviNor;
using CalviNor.Element;
using CalviNor.UIAnimation;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BundleNotificationPopup : SimplePopup {

	[SerializeField]
	private CountDownTMPro timerText;

	private DateTime targetDate;

	private TableViewBase tableView;

#region Inherited
	void OnEnable() {
		PluginWrapper.OnEventDateReceived += OnEventDateReceived;
	}
	void OnDisable() {
		PluginWrapper.OnEventDateReceived -= OnEventDateReceived;
	}

	protected override void InitPopup() {
		// ParseDateTime writes targetDate, so it has to run before SetCountDown.
		ParseDateTime(GameSave.EasterEventEndDate);
		timerText.FormatType = "countdownSimple";
		timerText.SetCountDown(targetDate, null, "0d 00:00:00");
		timerText.Play();
		base.InitPopup();
	}
#endregion
#region Class methods
	public override void Close() {
		base.Close();
	}
	public override void BackAction() {
		Close();
	}

	void OnEventDateReceived() {
		// An empty saved date leaves the running countdown untouched and only logs.
		if(GameSave.EasterEventEndDate != string.Empty) {
			ParseDateTime(GameSave.EasterEventEndDate);
			timerText.FormatType = "countdown";
			timerText.SetCountDown(targetDate, null, "0d 00:00:00");
			timerText.Play();
		}
		else {
			Debug.Log("GS_EasterEventEndDate: "  + GameSave.EasterEventEndDate);
		}

	}
	public void GoToStore() {
		MenuController.Instance.SwitchMenu(MenuContent.Shop);
		MenuController.Instance.SwitchToShopEffect();
		tableView = ScrollToTop("Menus/ShopMenu/ShopEffect");
		Close();
		Dictionary<string, string> flurryParam = new Dictionary<string, string>();
		flurryParam.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound, 100));
		flurryParam.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
		PluginWrapper.Instance.LogFlurryEvent("BundlePopup_Go_To_Store", flurryParam);
	}

	void ParseDateTime(string dateTime) {
		string str = dateTime;
		// When the string fails to parse, TryParse sets targetDate to DateTime.MinValue.
		DateTime.TryParse(str,out targetDate);
		Debug.Log("BundleNotification: " + targetDate.ToString());
	}

	public TableViewBase ScrollToTop(string path) {
			// GameObject.Find returns only active objects, so the path must name an active object
			// when this runs.
			TableViewBase tableView = GameObject.Find(path).GetComponent<TableViewBase>();
			tableView.TableViewScript.scrollY = 0;
			return tableView;
		}
#endregion
}
