/*
 * Prepares a share, either text only or text plus a screenshot captured at the end of a frame, and
 * posts it when the player taps the share button. The prepare methods set message,
 * PopupDescription and ReadyToShare. OnClickFacebookShare then checks publish permission through
 * SocialMenu, logging in for it if needed, and calls PostOnFacebook. PostOnFacebook uploads the
 * stored screenshot as a photo or, when there is none, shares a link. sharingInProgress blocks
 * repeated taps until the post finishes or permission is refused.
 */
using System;
using System.Collections;
using UnityEngine;
using Facebook.Unity;
using CalviNor;

public class SocialWrapper : MonoBehaviour
{
    private const string debugLogPrefix = "[SocialWrapper]";

    public static SocialWrapper Instance;
    /// <summary>
    /// False while a screenshot is being captured; PostOnFacebook will not post until this is true.
    /// </summary>
    public bool ReadyToShare = false;
    private bool sharingInProgress = false;
    private string message = string.Empty;
    public string PopupDescription = string.Empty;
    public string Message { get { return message; } }

    public static MethodBool socialNetworkLoginCallback;

    IEnumerator screenShotCoroutine;
    byte[] screenshotForSharing;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {        
    }



    /// <summary>
    /// Text-only share: clears any stored screenshot so the next tap shares a link, and is ready at
    /// once.
    /// </summary>
    public void PrepareTextForSharing(string m, string popupDescription)
    {
        message = m;
        PopupDescription = popupDescription;
        screenshotForSharing = null;
        ReadyToShare = true;
        sharingInProgress = false;
    }

    /// <summary>
    /// When not ready, shows the failure popup and unlocks the button. With an image, the stored
    /// screenshot bytes are uploaded and the result popup is shown from the callback. Without one,
    /// a link is shared and the result is only logged.
    /// </summary>
    public void PostOnFacebook(string status, byte[] image = null)
    {
        if(!ReadyToShare)
        {
            ShareResultPopup(false);
            sharingInProgress = false;
            return;
        }

        if (image != null)
        {
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", this.screenshotForSharing, "Vellafen.png");

            FB.API("me/photos", HttpMethod.POST, (IGraphResult result) =>
            {
                // Cleared first so the button works again whatever the outcome.
                sharingInProgress = false;

                if (!string.IsNullOrEmpty(result.Error))
                {
                    Debug.Log("FB share screenshot failed!");
                    ShareResultPopup(false);
                }
                else
                {
                    Debug.Log("FB share screenshot success!");
                    ShareResultPopup(true);
                }
            }, wwwForm);
        }
        else {
            FB.ShareLink(
               new Uri("https://share.example/m/app"),
               "He-Man: Tappers of the Universe",
               status,
               new Uri("https://images.example/share/banner_750X500.jpg"),
               (IShareResult result) =>
               {
                   sharingInProgress = false;

                   if (!string.IsNullOrEmpty(result.Error))
                   {
                       Debug.Log("FB share text failed!");

                   }
                   else
                   {
                       Debug.Log("FB share text success!");

                   }
               });
        }

    }

    /// <summary>
    /// Marks the share as not ready, stops any earlier capture still waiting, and starts a new one.
    /// message and ReadyToShare are set only once the screenshot bytes are stored.
    /// </summary>
    public void PrepareScreenShotForSharing(string description, string popupDescription)        
    {
        ReadyToShare = false;
        sharingInProgress = false;
        PopupDescription = popupDescription;

        if (screenShotCoroutine != null)
        {
            StopCoroutine(screenShotCoroutine);
        }

        screenShotCoroutine = TakeScreenshotForSharing(delegate {

            message = description;
            ReadyToShare = true;
        });

        StartCoroutine(screenShotCoroutine);
    }

    IEnumerator TakeScreenshotForSharing(MethodVoid OnComplete = null)
    {
        // Captures after rendering completes; the full screen is read into an RGB texture and kept
        // as PNG bytes.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        screenshotForSharing = tex.EncodeToPNG();
        Destroy(tex);

        if(OnComplete != null)
        {
            OnComplete();
        }
    }



    /// <summary>
    /// Ignores taps while a share is running. The flag is cleared by PostOnFacebook's result
    /// callbacks, or when the permission login ends without publish permission.
    /// </summary>
    public void OnClickFacebookShare()
    {      

        if (sharingInProgress)
        {
            return;
        }

        sharingInProgress = true; 
        if (!SocialMenu.Instance.IsPublishPermissionGranted() )
        {
            SocialMenu.Instance.FBLoginWithPublishPermission(delegate
            {
                if (SocialMenu.Instance.IsPublishPermissionGranted())
                {
                    PostOnFacebook(message, screenshotForSharing);                    
                }
                else
                {
                    sharingInProgress = false;
                }


            });
        }
        else
        {
            PostOnFacebook(message, screenshotForSharing);
        }

    }
    
    /// <summary>
    /// Uses the Android Java bridge to list installed packages through the current activity's
    /// package manager, and returns true on an exact name match.
    /// </summary>
    bool checkPackageAppIsPresent(string package) {
		
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int num = appList.Call<int>("size");
		for(int i = 0 ; i < num ; i++) {
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
			string packageNew = appInfo.Get<string>("packageName");
			appInfo.Dispose();
			if(packageNew.CompareTo(package)==0) { 
				return true;
			}
		}
		return false;
	}

    public void RedirectPlayerToFacebookPage()
    {
        // Opens the page through the app only when its package is installed; otherwise nothing
        // happens.
        if(checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/YOUR_PAGE_ID/");
        }
    }



    /// <summary>
    /// Queues a share result popup and chooses the description key by outcome.
    /// </summary>
    public void ShareResultPopup(bool success)
    {
        Hashtable data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        data[PopupProperty.Title] = "txt_share";
        data[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100, 0));

        if (success)
        {
            data[PopupProperty.Description] = "txt_shared";
        }
        else
        {
            data[PopupProperty.Description] = "txt_sorry_fail";
        }

        SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(data);
    }



}
