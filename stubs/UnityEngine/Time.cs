// Stand-in for Unity's UnityEngine.Time (engine not available here): frames of a fixed 1/30 s step.

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly this, unlike Unity, whose frame times are measured.
        /// </summary>
        internal const float Step = 1f / 30f;
        internal static double timeD, unscaledD;
        internal static bool inFixed;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime => Step;
        public static float deltaTime => inFixed ? fixedDeltaTime : Step * timeScale;
        public static float time => (float)timeD;
        public static int frameCount { get; private set; }

        internal static void EndFrame() { timeD += Step * timeScale; unscaledD += Step; frameCount++; }
        internal static void Reset() { timeD = unscaledD = 0; frameCount = 0; timeScale = 1; }
    }
}
