// Stand-in for Facebook.Unity.FB: init and login succeed at once; graph calls, app requests and shares answer with an empty success (no network).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        private const string UserId = "10000000000";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        /// <summary>The player grants what is asked; the session keeps what it held before.</summary>
        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IEnumerable<string> held = IsLoggedIn ? AccessToken.CurrentAccessToken.Permissions : Enumerable.Empty<string>();
            AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), held.Union(permissions ?? Enumerable.Empty<string>()).ToList());
            callback?.Invoke(new Result { RawResult = "{}" });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(GraphAnswer(query, method));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            callback?.Invoke(GraphAnswer(query, method));
        }

        /// <summary>
        /// An empty success: a GET on the user gives only its id (the stand-in user has no picture), a GET on one of
        /// its edges gives no entries, a POST gives an empty object.
        /// </summary>
        private static Result GraphAnswer(string query, HttpMethod method)
        {
            if (!IsLoggedIn)
            {
                return new Result { Error = "Not logged in", RawResult = "" };
            }
            if (method == HttpMethod.POST)
            {
                return new Result { RawResult = "{}" };
            }
            if (query.Trim('/') == "me")
            {
                return new Result { RawResult = "{\"id\":\"" + UserId + "\",\"picture\":{\"data\":{\"is_silhouette\":true}}}" };
            }
            return new Result { RawResult = "{\"data\":[]}" };
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            callback?.Invoke(new Result { RawResult = "{}" });
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            callback?.Invoke(new Result { RawResult = "{}" });
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
        }

        public static class Mobile
        {
            /// <summary>Succeeds while a session is held; with none there is nothing to refresh.</summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                callback?.Invoke(IsLoggedIn ? new Result { RawResult = "{}" } : new Result { Error = "No access token", RawResult = "" });
            }
        }
    }
}
