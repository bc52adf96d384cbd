// Stand-in for UnityEngine.CrashLog.CrashReporting: crash reports go nowhere here.
namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        public static void Init(string cloudProjectId, string appVersion, string userMetadata) { }
    }
}
