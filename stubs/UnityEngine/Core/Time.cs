// Stand-in of the Unity engine: UnityEngine.Time, advanced by Host.Step. Not the engine.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_Unscaled;
        internal static int s_FrameCount;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return Host.DeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Host.DeltaTime; } }
        /// <summary>
        /// Unity reads a real clock here, but this stub returns a stored field that only changes
        /// when its internal value is written.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_Unscaled; } }
        public static int frameCount { get { return s_FrameCount; } }
    }
}
