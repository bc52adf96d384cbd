namespace CalviNor
{
    /// <summary>
    /// Logging that the server cargo can quieten (PluginWrapper sets LogLevel). Lines at or above
    /// the level go on to UnityEngine.Debug; IGNORE drops them all.
    /// </summary>
    public static class Debug
    {
        public enum LogLevelSetting
        {
            LOG,
            WARNING,
            ERROR,
            IGNORE
        }

        public static LogLevelSetting LogLevel = LogLevelSetting.LOG;

        public static void Log(object message)
        {
            if (LogLevel <= LogLevelSetting.LOG)
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void LogWarning(object message)
        {
            if (LogLevel <= LogLevelSetting.WARNING)
            {
                UnityEngine.Debug.LogWarning(message);
            }
        }

        public static void LogError(object message)
        {
            if (LogLevel <= LogLevelSetting.ERROR)
            {
                UnityEngine.Debug.LogError(message);
            }
        }
    }
}
