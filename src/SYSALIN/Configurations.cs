using ToolClasses;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The scene's game configuration: the level generator, when the level is generated rather
    /// than loaded from the session's rooms.
    /// </summary>
    public class Configurations : Singleton<Configurations>
    {
        [SerializeField] public GameObject generator;

        /// <summary>
        /// Seconds the scoreboard stays up at the end of a session.
        /// </summary>
        [SerializeField] public float timeShowingScoreboard = DEFAULT_TIME_SHOWING_SCOREBOARD;

        public const float DEFAULT_TIME_SHOWING_SCOREBOARD = 10f;

        /// <summary>
        /// The scene's setting, or the default when the scene has no configuration.
        /// </summary>
        public static float TimeShowingScoreboard => Instance != null ? Instance.timeShowingScoreboard : DEFAULT_TIME_SHOWING_SCOREBOARD;
    }
}
