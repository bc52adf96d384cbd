/*
 * Signs the player in to Facebook, checks the granted permissions, and loads the player's own and
 * friends' profiles, scores and 128×128 pictures into PlayerList and playerPic. Startup runs
 * Awake, then Start, then Init, then FB.Init, then OnInitComplete; for a restored session,
 * OnInitComplete refreshes the token and calls GetFacebookData. GetFacebookData sends two Graph
 * requests and starts MissionListener, a coroutine that polls shared counters (totalMission,
 * finishedMission, isStartCountMission, abortMission). When every request and picture download has
 * reported in, it runs the caller's callback, or logs out if a request failed. Inviting and
 * screenshot sharing wrap their work in a token refresh followed by a permission login.
 */
using Facebook.Unity;
using CalviNor;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SocialMenu : MonoBehaviour
{
    /// <summary>
    /// Pending callbacks that run after a login with the matching permission set succeeds. Each
    /// login call overwrites its field, so only the latest caller is notified.
    /// </summary>
    private MethodVoid LoginWithPublishPermissionCallbackAction;
    private MethodVoid LoginWithReadPermissionCallbackAction;
    private MethodVoid GetPlayerInfoCallbackAction;
    private SimplePopup leaderboardPopup;
    /// <summary>
    /// Set in Awake to the latest instance; other scripts such as SocialWrapper reach this
    /// component through it.
    /// </summary>
    public static SocialMenu Instance;
    public Player GamePlayer;
    /// <summary>
    /// Bookkeeping for GetFacebookData. totalMission counts expected completions: 1 for the self
    /// request plus one per friend. finishedMission counts the ones reported so far.
    /// isStartCountMission turns true once the friend count is known, and abortMission marks a
    /// failed Graph request.
    /// </summary>
    private int totalMission;
    private int finishedMission;
    private bool isStartCountMission;
    private bool isFinishMission;
    private bool abortMission;
    /// <summary>
    /// Kept so MissionListener can stop its own coroutine once the counts match.
    /// </summary>
    private IEnumerator fbListener;
    /// <summary>
    /// Replaced with a new list by each successful friends response.
    /// </summary>
    private List<Player> playerList;
    /// <summary>
    /// Every entry must be on the current access token for IsReadPermissionGranted to pass.
    /// </summary>
    private List<string> readPermission = new List<string> { "public_profile", "email", "user_friends" };
    private List<string> publishPermission = new List<string> { "publish_actions" };
    /// <summary>
    /// Crop size for downloaded pictures; it matches the 128×128 size requested in the Graph field
    /// lists.
    /// </summary>
    private int picWidth = 128;
    private int picHeight = 128;
    /// <summary>
    /// Seconds between MissionListener polls.
    /// </summary>
    private float updateMissionTime = 0.5f;
    /// <summary>
    /// Ids of friends whose picture download was started. GetPicture picks from this list, and it
    /// never holds the player's own id.
    /// </summary>
    private List<string> playerPicList = new List<string>();
    /// <summary>
    /// Sprites keyed by user id, added when downloads finish. Entries are never removed, so later
    /// loads skip ids already present.
    /// </summary>
    public Dictionary<string, Sprite> playerPic = new Dictionary<string, Sprite>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Facebook is only initialised when the age check passes.
        if (PluginWrapper.Instance.IsValidAge)
        {
            Instance.Init();
        }
    }

    public void Init()
    {
        // An SDK that is already initialised goes straight to the post-init step, so an existing
        // session is still refreshed and loaded.
        if (FB.IsInitialized)
        {
            Debug.Log("FB already initialized");
            OnInitComplete();
        }
        else
        {
            CallFBInit();
        }
    }

    public void FBLoginWithReadPermission(MethodVoid callback = null)
    {
        // Both branches leave the field equal to callback, so a null argument clears any earlier
        // pending callback.
        if (callback != null)
        {
            LoginWithReadPermissionCallbackAction = callback;
        }
        else
        {
            LoginWithReadPermissionCallbackAction = null;
        }
        FB.LogInWithReadPermissions(readPermission, LoginWithReadPermissionCallback);
    }

    public void FBLoginWithPublishPermission(MethodVoid callback = null)
    {
        if (callback != null)
        {
            LoginWithPublishPermissionCallbackAction = callback;
        }
        else
        {
            LoginWithPublishPermissionCallbackAction = null;
        }
        FB.LogInWithPublishPermissions(publishPermission, LoginWithPublishPermissionCallback);
    }

    /// <summary>
    /// On success with all read permissions, requests the player's own profile and then runs the
    /// pending callback. On an error or a missing permission, the callback is not run.
    /// </summary>
    private void LoginWithReadPermissionCallback(ILoginResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (IsReadPermissionGranted())
        {
            GetSelfFacebookData();

            if (LoginWithReadPermissionCallbackAction != null)
            {
                LoginWithReadPermissionCallbackAction();
            }
        }
    }

    /// <summary>
    /// Runs the pending publish callback only when every publish permission is on the token;
    /// nothing is called on error.
    /// </summary>
    private void LoginWithPublishPermissionCallback(ILoginResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (IsPublishPermissionGranted())
        {
            Debug.Log("PublishPermissionGranted");
            if (LoginWithPublishPermissionCallbackAction != null)
            {
                Debug.Log("Callbackaction");
                LoginWithPublishPermissionCallbackAction();
            }
            Debug.Log("null reported");
        }
    }

    /// <summary>
    /// Returns false when not logged in. Otherwise every readPermission entry must appear in the
    /// current token's permissions; for example, a token with public_profile and email but not
    /// user_friends returns false.
    /// </summary>
    public bool IsReadPermissionGranted()
    {
        if (!FB.IsLoggedIn)
        {
            Debug.Log("[IsReadPermissionGranted]have not logged into Facebook");
            return false;
        }

        foreach (var permission in readPermission)
        {
            if (!AccessToken.CurrentAccessToken.Permissions.Contains(permission))
            {
                Debug.Log("[IsReadPermissionGranted]does not have permission:" + permission);
                return false;
            }
        }
        Debug.Log("[IsReadPermissionGranted]have all read permissions");
        return true;
    }

    /// <summary>
    /// Same check as IsReadPermissionGranted, but against publishPermission.
    /// </summary>
    public bool IsPublishPermissionGranted()
    {
        if (!FB.IsLoggedIn)
        {
            Debug.Log("[IsPublishPermissionGranted]have not logged into Facebook");
            return false;
        }

        foreach (var permission in publishPermission)
        {
            if (!AccessToken.CurrentAccessToken.Permissions.Contains(permission))
            {
                Debug.Log("[IsPublishPermissionGranted]does not have permission:" + permission);
                return false;
            }
        }
        Debug.Log("[IsPublishPermissionGranted]have all publish permissions");
        return true;
    }

    /// <summary>
    /// Refreshes the token asynchronously. Exactly one of successCallback or failureCallback runs,
    /// then postUpdateCallback runs in both cases, so callers can chain a login after a failure
    /// handler.
    /// </summary>
    public void UpdateFacebookAccessToken(MethodVoid successCallback = null, MethodVoid failureCallback = null, MethodVoid postUpdateCallback = null)
    {
        FB.Mobile.RefreshCurrentAccessToken(delegate (IAccessTokenRefreshResult result)
        {
            Debug.Log("[UpdateFacebookAccessToken]" + result);
            if (result.Error == null)
            {
                if (successCallback != null)
                {
                    successCallback();
                }
            }
            else
            {
                if (failureCallback != null)
                {
                    failureCallback();
                }
            }
            if (postUpdateCallback != null)
            {
                postUpdateCallback();
            }
        });
    }

    /// <summary>
    /// Acts as a toggle: logs in with read permissions when signed out and logs out when signed in.
    /// </summary>
    public void OnLoginButtonClick()
    {
        if (!FB.IsLoggedIn)
        {
            FBLoginWithReadPermission();
        }
        else
        {
            OnLogoutButtonClicked();
        }
    }

    public void OnLogoutButtonClicked()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
    }

    /// <summary>
    /// A failed token refresh logs out first. The post-update step then always asks for read
    /// permissions, so the invite dialog opens only once the session holds all of them.
    /// </summary>
    public void InviteFriends()
    {
        UpdateFacebookAccessToken(null, FB.LogOut, delegate
        {
            FBLoginWithReadPermission(delegate
            {
                if (IsReadPermissionGranted())
                {
                    string c_message = "Play Together.";
                    // Limits the request dialog to friends who do not use the app yet, with at
                    // most 15 recipients.
                    List<object> filters = new List<object> { "app_non_users" };

                    FB.AppRequest(
                        message: c_message,
                        to: null,
                        filters: filters,
                        excludeIds: null,
                        maxRecipients: 15,
                        data: string.Empty,
                        title: "Invite Friends",
                        callback: InviteCallback);
                }
            });
        });
    }

    private void InviteCallback(IAppRequestResult result)
    {
        Debug.Log(result.RawResult);
    }

    /// <summary>
    /// Does nothing until the SDK is initialised. Otherwise it refreshes the token and makes sure
    /// publish permission is held, logging in for it only if missing. It then pops the selfie frame
    /// and captures the screen in PopFrame's callback.
    /// </summary>
    public void PublishScreenshot()
    {
        if (!FB.IsInitialized)
        {
            return;
        }
        if (!AppDataManager.IsNetworkReachable)
        {
            SceneInstance<PopupManager>.Instance.NoInternetPopup();
        }
        else
        {
            UpdateFacebookAccessToken(null, FB.LogOut, delegate
            {
                MethodVoid callback = delegate
                {
                    if (IsPublishPermissionGranted())
                    {
                        ShareSelfieContainer.Instance.Controller.PopFrame(delegate
                        {
                            StartCoroutine(TakeScreenshot());
                        });
                    }
                };

                // Skips the login prompt when the refreshed session already has publish
                // permission.
                if (FB.IsLoggedIn && IsPublishPermissionGranted())
                {
                    callback();
                }
                else
                {
                    FBLoginWithPublishPermission(callback);
                }
            });
        }
    }

    private IEnumerator TakeScreenshot()
    {
        // ReadPixels must run after rendering finishes, so the capture waits for the end of the
        // frame. It then reads the whole screen starting at the bottom-left corner.
        yield return new WaitForEndOfFrame();
        Debug.Log("Taking Screenie");
        int width = Screen.width;
        int height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // The PNG bytes are sent as the multipart field named image in the photo upload.
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);
        ShareSelfieContainer.Instance.Controller.TakeScreenShotEffect();

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "Vellafen.png");
        wwwForm.AddField("message", "");


        //publish the facebook
        FB.API("me/photos", HttpMethod.POST, ScreenShotCallback, wwwForm);

        // The success popup appears as soon as the upload is sent, before ScreenShotCallback
        // reports the outcome.
        ShareSuccessPopup();

        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        PluginWrapper.Instance.LogFlurryEvent("Share_Statistics", param);
    }

    /// <summary>
    /// Hides the selfie frame whatever the outcome, then logs the first of these that is present:
    /// error, raw text or texture.
    /// </summary>
    private void ScreenShotCallback(IGraphResult result)
    {
        ShareSelfieContainer.Instance.Controller.HideFrame();
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("[ScreenShotCallback]Error Response:\n" + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("[ScreenShotCallback]Success Response:\n" + result.RawResult);
        }
        else if (result.Texture != null)
        {
            Debug.Log("[ScreenShotCallback]Success Response: texture\n");
        }
        else
        {
            Debug.Log("[ScreenShotCallback]Empty Response\n");
        }
    }

    /// <summary>
    /// Posts the score to the player's scores edge as a string form field; the result is only
    /// logged.
    /// </summary>
    public void PublishScore(int score)
    {
        var scoreData = new Dictionary<string, string> { { "score", score.ToString() } };
        FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {
                Debug.Log("Error Response:\n" + result.Error);
            }
            else
            {
                Debug.Log("Publish Success!");
            }
        }, scoreData);
    }

    /// <summary>
    /// Resets the shared counters, sends both requests, then starts the listener. A second call
    /// while one is running resets the same counters and replaces fbListener.
    /// </summary>
    public void GetFacebookData(MethodVoid callback)
    {
        // Starts at 1 for the self request; the friends response adds one per friend.
        totalMission = 1;
        finishedMission = 0;
        isStartCountMission = false;
        isFinishMission = false;
        abortMission = false;

        GetSelfFacebookData();
        GetFriendsFacebookData();

        fbListener = MissionListener(callback);
        StartCoroutine(fbListener);
    }

    /// <summary>
    /// Polls every updateMissionTime seconds. It ends when all expected completions have arrived
    /// after the friend count was known, or when more have arrived than expected. Example: with 3
    /// friends, one of them a silhouette, total = 1 + 3 = 4; the silhouette adds 1 at once, and the
    /// two downloads plus the self request add 3, giving 4/4. If the friends request fails, total
    /// stays 1 while that failure and the self request report 2, so the greater-than case ends the
    /// wait.
    /// </summary>
    private IEnumerator MissionListener(MethodVoid callback)
    {
        while (!isFinishMission)
        {
            yield return new WaitForSeconds(updateMissionTime);
            Debug.Log("Listen for download fb data: " + finishedMission + "/" + totalMission);
            // Without isStartCountMission, a fast self response (1/1) would end the wait before
            // the friend count is added.
            if ((totalMission == finishedMission && isStartCountMission) || totalMission < finishedMission)
            {
                isFinishMission = true;
                // Any failed request logs the player out instead of running the callback.
                if (!abortMission)
                {
                    callback();
                }
                else
                {
                    FB.LogOut();
                }
                abortMission = false;
                isStartCountMission = false;
                StopCoroutine(fbListener);
            }
        }
    }

    private void GetFriendsFacebookData()
    {
        // Asks for each friend's name, id, a 128×128 picture and scores; the callback reads the
        // first score entry.
        var queryFriends = new Dictionary<string, string> { { "fields", "name,id,picture.width(128).height(128),scores{score}" } };
        FB.API("/me/friends", HttpMethod.GET, GetDataCallback, queryFriends);
    }

    private void GetSelfFacebookData()
    {
        var querySelfParams = new Dictionary<string, string> { { "fields", "name,id,gender,email,first_name,picture.width(128).height(128),scores{score}" } };
        FB.API("/me", HttpMethod.GET, GetSelfDataCallback, querySelfParams);
    }

    public List<Player> PlayerList
    {
        get { return playerList; }
    }

    /// <summary>
    /// Returns a random friend's picture. It returns null when read permissions are missing, when
    /// no download was started, or when the chosen id's sprite is not stored yet; in that last case
    /// the dictionary lookup throws and the exception is caught.
    /// </summary>
    public Sprite GetPicture()
    {
        if (IsReadPermissionGranted() && playerPicList.Count > 0)
        {
            try
            {
                return playerPic[playerPicList[UnityEngine.Random.Range(0, playerPicList.Count)]];
            }
            catch (Exception e)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// On error, counts one completion and marks the run as aborted. On success, the first response
    /// adds the friend count to totalMission and playerList is rebuilt. For each friend it either
    /// starts a picture download, which counts on completion, or counts the friend at once when the
    /// picture is a silhouette or already stored.
    /// </summary>
    private void GetDataCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("[GetDataCallback]Error Response:\n" + result.Error);
            isStartCountMission = true;
            abortMission = true;
            finishedMission++;
        }
        else
        {
            var data = JSON.Parse(result.RawResult);
            var dataArray = data["data"].AsArray;

            if (!isStartCountMission)
            {
                totalMission += dataArray.Count;
                isStartCountMission = true;
            }

            playerList = new List<Player>();

            for (int i = 0; i < dataArray.Count; i++)
            {
                var playerId = (string)dataArray[i]["id"];
                // The first entry under scores.data is taken as the friend's score.
                Debug.Log(string.Format("ID:{0}, Name:{1}, Score:{2}", playerId, dataArray[i]["name"], dataArray[i]["scores"]["data"][0]["score"].AsInt));
                playerList.Add(new Player(playerId, (string)dataArray[i]["name"], dataArray[i]["scores"]["data"][0]["score"].AsInt));
                if (!dataArray[i]["picture"]["data"]["is_silhouette"].AsBool)
                {
                    if (!playerPic.ContainsKey(playerId))
                    {
                        // Recorded before the download ends, so GetPicture may pick an id that has
                        // no sprite yet.
                        playerPicList.Add(playerId);
                        StartCoroutine(DownLoadPicture(playerId, (string)dataArray[i]["picture"]["data"]["url"]));
                    }
                    else
                    {
                        finishedMission++;
                    }
                }
                else
                {
                    finishedMission++;
                }
            }
        }
    }

    /// <summary>
    /// Applies the same picture logic as GetDataCallback to the player's own id, counting one
    /// completion either at once or when the download finishes; the parsed fields are only logged.
    /// Unlike the friends path, an error here does not set isStartCountMission.
    /// </summary>
    private void GetSelfDataCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("[GetSelfDataCallback]Error Response:\n" + result.Error);
            abortMission = true;
            finishedMission++;
        }
        else
        {
            var data = JSON.Parse(result.RawResult);

            var id = (string)data["id"];
            var name = (string)data["name"];
            var gender = (string)data["gender"];
            var email = (string)data["email"];
            var firstname = (string)data["first_name"];

            var token = AccessToken.CurrentAccessToken.TokenString;
            Debug.Log(string.Format("ID:{0}, Name:{1}, Gender:{2}, Email:{3}, FirstName:{4} Score:{5}", id, name, gender, email, firstname, data["scores"]["data"][0]["score"].AsInt));
            if (!data["picture"]["data"]["is_silhouette"].AsBool)
            {
                if (!playerPic.ContainsKey(id))
                {
                    StartCoroutine(DownLoadPicture(id, (string)data["picture"]["data"]["url"]));
                }
                else
                {
                    finishedMission++;
                }
            }
            else
            {
                finishedMission++;
            }

        }
    }

    /// <summary>
    /// Waits for the request, then crops a picWidth×picHeight sprite pivoted at its centre. Any
    /// exception from creating or storing the sprite, such as a duplicate id in Add, is only
    /// logged. finishedMission is incremented in every case, so MissionListener still completes.
    /// </summary>
    private IEnumerator DownLoadPicture(string id, string path)
    {
        WWW url = new WWW(path);
        yield return url;
        Texture2D texture = url.texture;
        try
        {
            playerPic.Add(id, Sprite.Create(texture, new Rect(0, 0, picWidth, picHeight), new Vector2(0.5f, 0.5f)));
        }
        catch (Exception e)
        {
            Debug.Log("Problem in create sprite");
        }
        finishedMission++;
    }

    private void CallFBInit()
    {
        Debug.Log("Initializing FB");
        // OnHideUnity only logs whether the game is visible.
        FB.Init(OnInitComplete, OnHideUnity);
    }

    /// <summary>
    /// Runs after init. A restored session is refreshed and, if it still has every read permission,
    /// loaded through GetFacebookData; a failed refresh logs out. Without a session nothing happens
    /// until the player logs in.
    /// </summary>
    private void OnInitComplete()
    {
        if (FB.IsLoggedIn)
        {
            UpdateFacebookAccessToken(delegate
            {
                if (IsReadPermissionGranted())
                {
                    GetFacebookData(delegate
                    {
                        Debug.Log("successfully get Facebook data in init state");
                    });
                }
            }, FB.LogOut);
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }


    /// <summary>
    /// Shows a one-button popup built from text keys for the title, description and OK button.
    /// </summary>
    public void ShareSuccessPopup()
    {
        Hashtable data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);
        data[PopupProperty.Title] = "txt_success";
        data[PopupProperty.Description] = "txt_shared";

        data[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100, 0));

        SceneInstance<PopupManager>.Instance.ShowPopup(data);
    }

    /// <summary>
    /// Shows the friends' leaderboard and lays it out.
    /// </summary>
    public void ShowLeaderboardPopup()
    {
        Hashtable data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.LeaderboardPopup);
        leaderboardPopup = SceneInstance<PopupManager>.Instance.ShowPopup(data);
        ((LeaderboardPopup)leaderboardPopup).InitPopupUI();
    }

    /// <summary>
    /// Closes the currently active popup before opening the share popup, then plays the click
    /// sound.
    /// </summary>
    public void ShowFacebookSharePopup()
    {
        SceneInstance<PopupManager>.Instance.ActivePopup.Close();
        Hashtable data = new Hashtable();
        data[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.FacebookSharePopup);
        SceneInstance<PopupManager>.Instance.ShowPopup(data);
        Singleton<SoundManager>.Instance.Play("UIButtonClick");
    }
}

/// <summary>
/// Read-only friend record built from the friends response; isSelf defaults to false, and
/// GetDataCallback never sets it.
/// </summary>
public struct Player
{
    private string id;
    private string name;
    private int score;
    private bool isSelf;

    public Player(string id, string name, int score, bool isSelf = false)
    {
        this.id = id;
        this.name = name;
        this.score = score;
        this.isSelf = isSelf;
    }

    public string Id
    {
        get { return id; }
    }

    public string Name
    {
        get { return name; }
    }

    public int Score
    {
        get { return score; }
    }

    public bool IsSelf
    {
        get { return isSelf; }
    }
}
