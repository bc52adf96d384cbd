using UnityEngine;
using CalviNor;

public class PopupUIWebView : UIWebView
{
	public static PopupUIWebView Instance;

	[SerializeField] private SimplePopup parentPopup;	

	protected override void Awake()
	{
		base.Awake();

		// The last instance to wake becomes the shared one.
		Instance = this;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Hidden until the page reports it has loaded, so a blank view never shows.
		webViewObject.SetVisibility(false);

		parentPopup.PopupDidShowEvent += PopupDidShow;
		parentPopup.PopupWillCloseEvent += PopupWillClose;

		CallOnLoadedEvent += CallOnLoaded;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		parentPopup.PopupDidShowEvent -= PopupDidShow;
		parentPopup.PopupWillCloseEvent -= PopupWillClose;

		CallOnLoadedEvent -= CallOnLoaded;
	}

	/// <summary>
	/// When the popup shows, should show webview to subscribe for the specified region
	/// </summary>
	public void PopupDidShow()
	{
		// Use the rect of this transform to determine the margin of the WebView
		Vector3[] vector3Corners = new Vector3[4];
		(transform as RectTransform).GetWorldCorners(vector3Corners);

		// Corners come in order bottom-left, top-left, top-right, bottom-right.
		Vector2[] screenPoints = new Vector2[4];

		for (int i = 0; i < vector3Corners.Length; ++i)
		{
			screenPoints[i] = RectTransformUtility.WorldToScreenPoint(Camera.main, vector3Corners[i]);
		}

		// in console normal world position is from top down, while in WebView it is from bottom up
		SetMargin((int)(screenPoints[0].x), (int)(Camera.main.pixelRect.height - screenPoints[1].y), (int)(Camera.main.pixelRect.width - screenPoints[2].x), (int)(screenPoints[0].y));
	}

	/// <summary>
	/// When popup closes, hide the webview
	/// </summary>
	public void PopupWillClose()
	{
		webViewObject.SetVisibility(false);
	}

	/// <summary>
	/// Message received when webview show, notify the c# that webview visibility is true
	/// </summary>
	/// <param name="msg">Message.</param>
	protected virtual void CallOnLoaded(string msg)
	{
		// Shown only once the page has loaded.
		webViewObject.SetVisibility(true);
	}
}
