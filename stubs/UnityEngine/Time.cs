// Stand-in for UnityEngine.Time: a fixed frame step of 1/30 s moves the clock; the wall clock is never faked.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => Engine.time;
        public static float deltaTime => Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.FrameStep;
        public static float unscaledTime => Engine.unscaledTime;
        public static float smoothDeltaTime => Engine.deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => Engine.unscaledTime;
        public static float timeSinceLevelLoad => Engine.time - Engine.levelLoadTime;
        public static int frameCount => Engine.frameCount;
        public static float timeScale { get; set; } = 1f;
    }
}
