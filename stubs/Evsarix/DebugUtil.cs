// Stand-in for the Evsarix bridge's DebugUtil: the SDK's log lines go to the engine's log with an [Evsarix] prefix.
using System;

namespace Evsarix.Bridge
{
    public static class DebugUtil
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log("[Evsarix] " + message);
        }

        public static void Log(string message, Exception exception)
        {
            UnityEngine.Debug.LogWarning("[Evsarix] " + message + ": " + exception);
        }

        public static void Log(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            UnityEngine.Debug.LogException(exception);
        }
    }
}
