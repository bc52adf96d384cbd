// Stand-in for WebViewObject (unity-webview plugin): remembers the URL it loads and reports it loaded; draws nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> onLoaded;

    /// <summary>The URL last loaded.</summary>
    public string Url { get; private set; }

    public bool Visible { get; private set; }

    public (int left, int top, int right, int bottom) Margins { get; private set; }

    public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        onLoaded = ld;
    }

    public void LoadURL(string url)
    {
        Url = url;
        onLoaded?.Invoke(url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        Margins = (left, top, right, bottom);
    }

    public void SetVisibility(bool v)
    {
        Visible = v;
    }
}
