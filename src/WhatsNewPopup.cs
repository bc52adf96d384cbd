using System.Collections;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class WhatsNewPopup : SimplePopup
{
	/// <summary>
	/// Check mark of the "don't show again" box
	/// </summary>
	[SerializeField] private Image check;

	/// <summary>
	/// Sprite of the selected tab button
	/// </summary>
	[SerializeField] private Sprite blueButton;

	/// <summary>
	/// Sprite of the unselected tab button
	/// </summary>
	[SerializeField] private Sprite grayButton;

	/// <summary>
	/// Event news button image
	/// </summary>
	[SerializeField] private Image eventButtonImage;

	/// <summary>
	/// Update news button image
	/// </summary>
	[SerializeField] private Image updateButtonImage;

	[SerializeField] private PopupUIWebView uiWebView;
	#region Private field

	/// <summary>
	/// This is to determine whether Dont show this again is pressed or not
	/// </summary>
	private bool boxIsChecked = false;

	private TableViewBase tableView;
	#endregion

	#region MonoBehaviour Call backs
	private void OnEnable()
	{
		// The web view's JS callback is bound only while this popup is enabled.
		uiWebView.CallFromJSEvent += WebViewCallExternal;
	}

	private void OnDisable()
	{
		uiWebView.CallFromJSEvent -= WebViewCallExternal;
	}
	#endregion

	#region Methods

	/// <summary>
	/// Don't show this message again
	/// </summary>
	public void DontShowAgain()
	{
		// Toggles the check mark; boxIsChecked mirrors its state for Close.
		if (!check.enabled)
		{
			check.enabled = true;
			boxIsChecked = true;
		}
		else
		{
			check.enabled = false;
			boxIsChecked = false;
		}
	}

	/// <summary>
	/// Close this page
	/// </summary>
	public override void Close()
	{
		base.Close();
		// The news version is saved only when the box is checked, marking the current news as
		// seen.
		if (boxIsChecked)
		{
			//Show that the user has already seen the whats new page
			GameSave.NewsVersion = PluginWrapper.Instance.NewsVersionNum;
		}
	}
	#endregion

		/// <summary>
	/// Opens the update webview.
	/// </summary>
	public void OpenUpdateWebview()
	{
		PopupUIWebView.Instance.LoadUrlAsync(PluginWrapper.Instance.UpdateNewsLink);
		Debug.Log("UpdateNewsLink: " + PluginWrapper.Instance.UpdateNewsLink);

		updateButtonImage.sprite = blueButton;
		eventButtonImage.sprite = grayButton;
	}

	/// <summary>
	/// Opens the event webview.
	/// </summary>
	public void OpenEventWebview()
	{
		PopupUIWebView.Instance.LoadUrlAsync(PluginWrapper.Instance.EventNewsLink);
		Debug.Log("EventNewsLink: " + PluginWrapper.Instance.EventNewsLink);

		updateButtonImage.sprite = grayButton;
		eventButtonImage.sprite = blueButton;
	}

	/// <summary>
	/// Popups the did show.
	/// </summary>
	public override void PopupDidShow()
	{
		// The popup always opens on the event tab.
		OpenEventWebview();
	}

	/// <summary>
	/// Executed when received message from the webview
	/// </summary>
	/// <param name="msg">Message.</param>
	public void WebViewCallExternal(string msg)
	{
		switch (msg)
		{
		// A leading space variant is matched as well, so both strings open the page.
		case " facebook":
		case "facebook":
			// The page is only opened when the age check passes.
			if (PluginWrapper.Instance.IsValidAge)
			{
				Debug.Log("WhatsNewExternal");
				PluginWrapper.Instance.ShowFBPage();
			}
			break;

		case "iapBundle":
			MenuController.Instance.SwitchMenu(MenuContent.Shop);
			MenuController.Instance.SwitchToShopEffect();
			// Resets the shop list to the top before closing this popup.
			tableView = ScrollToTop("Menus/ShopMenu/ShopEffect");
			Close();
			break;

		case "bingo":
			Hashtable mailPopupParameters = new Hashtable();
			mailPopupParameters[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.BingoPopup);
			PopupManager.Instance.AddPopupToQueueAndShow(mailPopupParameters);
			Close();
			break;
		}
	}

	/// <summary>
	/// Scrolles to top.
	/// </summary>
	/// <returns>The to top.</returns>
	/// <param name="path">Path.</param>
	public TableViewBase ScrollToTop(string path)
	{
		// The object at the path must exist and carry a TableViewBase, or this throws.
		TableViewBase tableView = GameObject.Find(path).GetComponent<TableViewBase>();
		tableView.TableViewScript.scrollY = 0;

		return tableView;
	}
}
