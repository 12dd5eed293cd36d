// Stand-in for UnityEngine.Time: game time advanced by the frame loop, real time from a clock.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch _clock = Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            // Unlike Unity, this stub has no timeScale, so deltaTime always equals
            // unscaledDeltaTime.
            unscaledDeltaTime = deltaTime = dt;
            time += dt;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0f;
        }
    }
}
