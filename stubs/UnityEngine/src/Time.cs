// Stands in for the Unity engine (UnityEngine.Time): a plain replacement that lets the project's code run outside Unity.
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>
    /// Game time. It advances only with the frame loop (EngineLoop.RunFrames), by a fixed step per frame;
    /// realtimeSinceStartup is the wall clock.
    /// </summary>
    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        /// <summary>The step of one frame: 1 / Application.targetFrameRate, or 1/60 when that is not positive.</summary>
        private static float FrameStep => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f;

        internal static void BeginFrame()
        {
            var step = FrameStep;
            frameCount++;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

    }
}
