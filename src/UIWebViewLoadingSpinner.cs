/*
 * Shows the spinner image whenever this object is enabled and hides it once the watched UIWebView
 * reports a finished load; it subscribes only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class UIWebViewLoadingSpinner : UILoadingSpinner {
    [SerializeField]
    private UIWebView webView;

    [SerializeField]
    private Image image;

    private void OnEnable()
    {
        webView.CallOnLoadedEvent += CallOnLoaded;
        image.enabled = true;
    }

    private void OnDisable()
    {
        webView.CallOnLoadedEvent -= CallOnLoaded;
    }

    public void CallOnLoaded(string msg)
    {
        image.enabled = false;
    }
}
