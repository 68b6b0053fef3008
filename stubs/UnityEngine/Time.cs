// Stand-in for the Unity engine (UnityEngine.Time): simulated time advanced by Engine's frame loop.
using System;

namespace UnityEngine
{
    /// <summary>Frame and game time. Advanced by Engine.RunFrame; deterministic (realtimeSinceStartup is the simulated unscaled time).</summary>
    public static class Time
    {
        private static float s_Time;
        private static float s_UnscaledTime;
        private static float s_FrameDelta;
        private static float s_UnscaledFrameDelta;
        private static float s_FixedTime;
        private static float s_TimeScale = 1f;
        private static bool s_InFixedStep;
        private static float s_LevelLoadTime;
        private static float s_SmoothDelta = 1f / 60f;

        public static float time => s_InFixedStep ? s_FixedTime : s_Time;
        public static double timeAsDouble => time;
        public static float unscaledTime => s_UnscaledTime;
        public static double unscaledTimeAsDouble => s_UnscaledTime;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_FrameDelta;
        public static float unscaledDeltaTime => s_InFixedStep ? fixedUnscaledDeltaTime : s_UnscaledFrameDelta;
        public static float smoothDeltaTime => s_SmoothDelta;
        public static float fixedTime => s_FixedTime;
        public static double fixedTimeAsDouble => s_FixedTime;
        /// <summary>
        /// Unity gives the unscaled time of the last fixed step here, but this stub returns the
        /// scaled fixedTime, so the two differ whenever timeScale is not 1.
        /// </summary>
        public static float fixedUnscaledTime => s_FixedTime;
        public static float fixedUnscaledDeltaTime => s_TimeScale > 0f ? fixedDeltaTime / s_TimeScale : fixedDeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float maximumParticleDeltaTime { get; set; } = 0.03f;
        public static bool inFixedTimeStep => s_InFixedStep;
        public static int frameCount => Engine.FrameIndex;
        public static int renderedFrameCount => Engine.FrameIndex;
        /// <summary>
        /// Unity reads the real clock here, so the value keeps rising through slow or paused
        /// frames; this stub returns only the summed frame deltas and never depends on wall time.
        /// </summary>
        public static float realtimeSinceStartup => s_UnscaledTime;
        public static double realtimeSinceStartupAsDouble => s_UnscaledTime;
        public static float timeSinceLevelLoad => s_Time - s_LevelLoadTime;
        public static double timeSinceLevelLoadAsDouble => s_Time - s_LevelLoadTime;

        /// <summary>When above 0, every frame lasts this long (unscaled) instead of Engine.FrameDeltaTime.</summary>
        public static float captureDeltaTime { get; set; }

        public static int captureFramerate
        {
            get { return captureDeltaTime > 0f ? (int)Math.Round(1f / captureDeltaTime) : 0; }
            set { captureDeltaTime = value > 0 ? 1f / value : 0f; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f || value > 100f)
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                s_TimeScale = value;
            }
        }

        /// <summary>Restarts timeSinceLevelLoad (for the SceneManagement stand-in).</summary>
        public static void MarkLevelLoaded()
        {
            s_LevelLoadTime = s_Time;
        }

        internal static void BeginFrame()
        {
            s_UnscaledFrameDelta = captureDeltaTime > 0f ? captureDeltaTime : Engine.FrameDeltaTime;
            s_FrameDelta = Math.Min(s_UnscaledFrameDelta, maximumDeltaTime) * s_TimeScale;
            s_SmoothDelta = s_SmoothDelta * 0.8f + s_FrameDelta * 0.2f;
        }

        internal static void BeginFixedStep()
        {
            s_InFixedStep = true;
        }

        internal static void EndFixedStep()
        {
            s_FixedTime += fixedDeltaTime;
            s_InFixedStep = false;
        }

        internal static void EndFrame()
        {
            s_Time += s_FrameDelta;
            s_UnscaledTime += s_UnscaledFrameDelta;
        }

        internal static void Reset()
        {
            s_Time = 0f;
            s_UnscaledTime = 0f;
            s_FrameDelta = 0f;
            s_UnscaledFrameDelta = 0f;
            s_FixedTime = 0f;
            s_TimeScale = 1f;
            s_InFixedStep = false;
            s_LevelLoadTime = 0f;
            s_SmoothDelta = 1f / 60f;
            captureDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 0.3333333f;
        }
    }
}
