// Stand-in for UnityEngine.Time: frame times from a real clock.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float scale = 1f;
        internal static float frameTime, frameDelta, unscaledFrameTime, unscaledFrameDelta, lastReal;
        internal static int frames;

        public static float time { get { return frameTime; } }
        public static float deltaTime { get { return frameDelta; } }
        public static float unscaledTime { get { return unscaledFrameTime; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
        internal const float maximumDeltaTime = 1f / 3f;

        /// <summary>
        /// Time, deltaTime and frameCount change only here, so nothing advances until the host
        /// calls this once per frame; the first call gives a delta of 0.
        /// </summary>
        internal static void NextFrame()
        {
            float now = realtimeSinceStartup;
            float d = now - lastReal;
            lastReal = now;
            if (frames == 0) d = 0f;
            unscaledFrameDelta = d;
            unscaledFrameTime = now;
            float capped = d > maximumDeltaTime ? maximumDeltaTime : d;
            frameDelta = capped * scale;
            frameTime += frameDelta;
            frames++;
        }
    }
}
