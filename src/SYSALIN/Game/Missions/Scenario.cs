using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A mission or behaviour that guides the players by waypoints: the phase that completes it,
    /// the waypoint shown now, and the waypoint that belongs to a behaviour.
    /// </summary>
    public interface Scenario
    {
        /// <summary>
        /// The interaction event sent when a mission timer starts.
        /// </summary>
        const string AUDIO_MISSION_TIMER_START = "MissionTimerStart";

        MissionPhase setsCompletionState { get; }

        /// <summary>
        /// True while the scenario moves the players from waypoint to waypoint by jumping.
        /// </summary>
        bool waypointJumping { get; }

        Transform ActiveWaypoint { get; set; }

        Transform FindWaypoint(MissionBehaviour behaviour);
    }
}
