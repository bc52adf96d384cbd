namespace CalviNor
{
    /// <summary>
    /// The engine's clock, as the CalviNor code reads it.
    /// </summary>
    public static class Time
    {
        public static float time
        {
            get { return UnityEngine.Time.time; }
        }

        public static float deltaTime
        {
            get { return UnityEngine.Time.deltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return UnityEngine.Time.realtimeSinceStartup; }
        }
    }
}
