// Stands in for the Unity engine: Time, advanced from the real clock once per frame by Engine.RunFrame().
using System.Diagnostics;

namespace UnityEngine
{
    public static partial class Time
    {
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static float _lastFrameRealtime;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float smoothDeltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)Clock.Elapsed.TotalSeconds; }
        }

        internal static void Advance()
        {
            var now = realtimeSinceStartup;
            var unscaledDeltaTime = now - _lastFrameRealtime;
            _lastFrameRealtime = now;
            // Not capped here, whereas Unity limits deltaTime to Time.maximumDeltaTime, which is a
            // third of a second by default.
            deltaTime = unscaledDeltaTime * timeScale;
            smoothDeltaTime = frameCount == 0 ? deltaTime : Mathf.Lerp(smoothDeltaTime, deltaTime, 0.2f);
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
            frameCount++;
        }
    }
}
