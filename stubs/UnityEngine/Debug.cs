// Stand-in for UnityEngine.Debug: prints each line as it comes; errors are kept in Engine.Errors.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where the lines go; the host prints them, a test may silence them.</summary>
        public static System.IO.TextWriter Output = Console.Out;

        /// <summary>
        /// This is always true here, while a Unity player built without the development option
        /// gives false.
        /// </summary>
        public static bool isDebugBuild => true;

        static void Write(string prefix, object message)
        {
            string text = prefix + (message == null ? "Null" : message.ToString());
            lock (typeof(Debug)) Output?.WriteLine(text);
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }

        public static void LogError(object message) { LogError(message, null); }

        public static void LogError(object message, Object context)
        {
            Engine.Errors.Add(message?.ToString());
            Write("Error: ", message);
        }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            Engine.Errors.Add(exception.ToString());
            // the message and the game's frame nearest to where it was thrown; the whole trace is kept in Engine.Errors
            string[] frames = (exception.StackTrace ?? "").Split('\n');
            string at = (frames.FirstOrDefault(f => f.Contains("/src/")) ?? frames[0]).Trim();
            if (at.Length == 0) at = null;
            Write("Exception: ", exception.GetType().Name + ": " + exception.Message + (at == null ? "" : " (" + at + ")"));
        }

        /// <summary>
        /// A failed assertion is logged as an error and counted in Engine.Errors. Unity logs it
        /// with the Assert log type and leaves the call out of builds without UNITY_ASSERTIONS.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        /// <summary>
        /// Break does nothing here, while in the Unity editor it pauses play.
        /// </summary>
        public static void Break() { }
    }
}
