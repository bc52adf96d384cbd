// Stand-in for Facebook.Unity.AccessToken: the signed-in session and the permissions granted to it.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        internal AccessToken(string tokenString, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            Permissions = permissions;
        }

        /// <summary>Null while logged out.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public IEnumerable<string> Permissions { get; private set; }

        public string TokenString { get; private set; }
    }
}
