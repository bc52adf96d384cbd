/*
 * Hosts an embedded web view in a child object and loads pages into it, logging its JavaScript,
 * error and load callbacks and forwarding them to this component's events. Awake creates and
 * initialises the WebViewObject, and OnEnable/OnDisable keep its visibility in step with this
 * component. LoadUrlAsync runs LoadUrl as a coroutine. LoadUrl either raises CallExternalEvent,
 * loads an http(s) address directly, or copies a local page and a same-named .jpg from
 * StreamingAssets to persistent storage and then loads the page as a file URL.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UIWebView : MonoBehaviour
{
    protected WebViewObject webViewObject;

    public delegate void UIWebViewEvent(string msg);
    public event UIWebViewEvent CallFromJSEvent;
    public event UIWebViewEvent CallOnErrorEvent;
    public event UIWebViewEvent CallOnLoadedEvent;
    public event UIWebViewEvent CallExternalEvent;

    protected virtual void Awake()
    {
        GameObject go = new GameObject("WebViewObject");
        webViewObject = go.AddComponent<WebViewObject>();
        go.transform.SetParent(this.transform);
        // The child is created here, so SetMargin and LoadUrlAsync work only after Awake. Each
        // callback null-checks its event because raising an event with no subscribers would throw.
        webViewObject.Init(
#pragma warning disable 0618
            msg =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
                if (CallFromJSEvent != null) CallFromJSEvent(msg);
            },
#pragma warning restore 0618
            false,
            "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
            msg =>
            {
                Debug.Log(string.Format("CallOnError[{0}]", msg));
                if (CallOnErrorEvent != null) CallOnErrorEvent(msg);
            },
            msg =>
            {
                Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
                if (CallOnLoadedEvent != null) CallOnLoadedEvent(msg);
            },
            true);
        webViewObject.SetVisibility(true);
    }

    protected virtual void OnEnable()
    {
        if (webViewObject != null)
        {
            webViewObject.SetVisibility(true);
        }
    }

    protected virtual void OnDisable()
    {
        if (webViewObject != null)
        {
            webViewObject.SetVisibility(false);
        }
    }

    public void SetMargin(int left, int top, int right, int bottom)
    {
        webViewObject.SetMargins(left, top, right, bottom);
    }

    public void LoadUrlAsync(string url)
    {
        StartCoroutine(LoadUrl(url));
    }

    private IEnumerator LoadUrl(string url)
    {
        Debug.Log("URL: " + url);

        // Any URL that contains "external" anywhere, not only as a scheme, goes to
        // CallExternalEvent and is never loaded.
        if (url.Contains("external"))
        {
            Debug.Log("It is an external: " + url);
            if (CallExternalEvent != null) CallExternalEvent(url);
            yield break;
        }

        if (url.StartsWith("http"))
        {
            Debug.Log("Starts with HTTP: " + url);
            webViewObject.LoadURL(url.Replace(" ", "%20"));
        }
        else
        {
            Debug.Log("URL else: " + url);
            var exts = new string[] { ".jpg", ".html" };  // should be lower case
            foreach (var ext in exts)
            {
                // For "help/page.html" this copies "help/page.jpg" first, skipped when a disk path
                // has no such file, then copies and loads "help/page.html". A URL without ".html"
                // is copied twice under the same name.
                var file = url.Replace(".html", ext);
                var src = Path.Combine(Application.streamingAssetsPath, file);
                var dst = Path.Combine(Application.persistentDataPath, file);
                byte[] result = null;
                if (src.Contains("://"))
                {  // for Android
                    var www = new WWW(src);
                    yield return www;
                    result = www.bytes;
                }
                else
                {
                    if (!File.Exists(src)) continue;
                    result = File.ReadAllBytes(src);
                }

                File.WriteAllBytes(dst, result);
                if (ext == ".html")
                {
                    webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
                    break;
                }
            }
        }
    }
}
