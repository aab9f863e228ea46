// Stand-in for Unity's UnityEngine.Time: frame time, scaled by timeScale; EngineHost.Step advances it.
namespace UnityEngine
{
    /// <summary>The clock of the frame loop.</summary>
    public static class Time
    {
        internal static double timeD;

        /// <summary>Seconds of this frame, scaled by <see cref="timeScale"/>.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }
}
