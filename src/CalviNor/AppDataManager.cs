using UnityEngine.UI;
using UnityEngine;

namespace CalviNor
{
    /// <summary>
    /// The persisntent data across scenes
    /// </summary>
    public class AppDataManager : Singleton<AppDataManager>
    {
        public AppDataManager()
        {
        }

        /// <summary>
        /// Returns true if app is network reachable.
        /// </summary>
        public static bool IsNetworkReachable
        {
            get
            {
                // Only NotReachable counts as offline; any carrier or local network connection
                // returns true even without real internet access.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Static, so the flag lives beyond any single instance of the singleton.
        /// </summary>
        public static bool DidReceieveMemoryWaring { get; set; }

    }

}
