/*
 * Web view embedded in the settings popup. It starts hidden. NewsPageOpened fits its margins to
 * this RectTransform's screen rectangle and loads the event news page, the load callback makes it
 * visible, and the popup's whatsNewClosed event hides it. CallFromJS routes messages from the
 * page's JavaScript to a social page, the shop or a bingo popup. Handlers attach in OnEnable and
 * detach in OnDisable.
 */
using UnityEngine;
using System.Collections;
using CalviNor;
using UnityEngine.Sprites;
public class SettingUIWebView : UIWebView
{
	public static SettingUIWebView Instance;

	[SerializeField] private SettingPopup settingPopup;
	private TableViewBase tableView;

	protected override void Awake()
	{
		base.Awake();

		Instance = this;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Kept hidden until CallOnLoaded fires, so the view shows only after a load completes.
		webViewObject.SetVisibility(false);

		settingPopup.whatsNewClosed += ClosePage;

		CallOnLoadedEvent += CallOnLoaded;
		CallFromJSEvent += CallFromJS;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		settingPopup.whatsNewClosed -= ClosePage;

		CallOnLoadedEvent -= CallOnLoaded;
		CallFromJSEvent -= CallFromJS;
	}

	public void NewsPageOpened()
	{
		// Use the rect of this transform to determine the margin of the WebView
		Vector3[] vector3Corners = new Vector3[4];
		(transform as RectTransform).GetWorldCorners(vector3Corners);

		Vector2[] screenPoints = new Vector2[4];

		for (int i = 0; i < vector3Corners.Length; ++i)
		{
			// Screen points have a bottom-left origin, and the margins become left = bottom-left
			// x, top = height − top-left y, right = width − top-right x and bottom = bottom-left
			// y. For example, a 1080×1920 screen with corners at x 40..1040 and y 200..1700 gives
			// 40, 220, 40, 200.
			screenPoints[i] = RectTransformUtility.WorldToScreenPoint(Camera.main, vector3Corners[i]);
		}

		// in console normal world position is from top down, while in WebView it is from bottom up
		SetMargin((int)(screenPoints[0].x), (int)(Camera.main.pixelRect.height - screenPoints[1].y), (int)(Camera.main.pixelRect.width - screenPoints[2].x), (int)(screenPoints[0].y));
		ShowEventWebview();
	}

	public void ClosePage()
	{
		// Only hides the view, and a later load shows it again through CallOnLoaded.
		webViewObject.SetVisibility(false);
	}
	// Message received when the webview has loaded
	protected virtual void CallOnLoaded(string msg)
	{
		webViewObject.SetVisibility(true);
	}

	/// <summary>
	/// Shows the event webview.
	/// </summary>
	public void ShowEventWebview()
	{
		// Without network nothing is loaded and the view stays as it is.
		if (PluginWrapper.Instance.IsNetworkAvailable)
		{
			LoadUrlAsync(PluginWrapper.Instance.EventNewsLink);
		}
	}

	/// <summary>
	/// Shows the update webview.
	/// </summary>
	public void ShowUpdateWebview()
	{
		if (PluginWrapper.Instance.IsNetworkAvailable)
		{
			LoadUrlAsync(PluginWrapper.Instance.UpdateNewsLink);
		}
	}

	public void CallFromJS(string msg)
	{
		// Messages must match exactly, and any other message is ignored.
		switch (msg)
		{
		case "facebook":
			// The page opens only when IsValidAge is true, and otherwise the message is dropped.
			if (PluginWrapper.Instance.IsValidAge)
			{
				Debug.Log("WhatsNewExternal");
				PluginWrapper.Instance.ShowFBPage();
			}
			break;

		case "iapBundle":
			MenuController.Instance.SwitchMenu(MenuContent.Shop);
			MenuController.Instance.SwitchToShopEffect();
			// The shop menu is switched in first because GameObject.Find returns only active
			// objects.
			tableView = ScrollToTop("Menus/ShopMenu/ShopEffect");
			settingPopup.Close();
			break;

		case "bingo":
			Hashtable hash = new Hashtable();
			hash[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.BingoPopup);
			PopupManager.Instance.AddPopupToQueueAndShow(hash);
			settingPopup.Close();
			break;
		}
	}

	public TableViewBase ScrollToTop(string path)
	{
		// The object at path must be active and carry a TableViewBase, and scrollY 0 puts the
		// table at its top.
		TableViewBase tableView = GameObject.Find(path).GetComponent<TableViewBase>();
		tableView.TableViewScript.scrollY = 0;

		return tableView;
	}
}
