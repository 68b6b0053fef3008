using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A mission or behaviour that guides the players by waypoints: the phase that completes it,
    /// the waypoint shown now, and the waypoint that belongs to a behaviour.
    /// </summary>
    public partial interface Scenario
    {
        /// <summary>
        /// The interaction event sent when a mission timer starts.
        /// </summary>
        const string AUDIO_MISSION_TIMER_START = "MissionTimerStart";

        /// <summary>
        /// The interaction events sent for each of a mission timer's last seconds, and when it
        /// runs out.
        /// </summary>
        const string AUDIO_MISSION_TIMER_NINE = "MissionTimerNine";
        const string AUDIO_MISSION_TIMER_EIGHT = "MissionTimerEight";
        const string AUDIO_MISSION_TIMER_SEVEN = "MissionTimerSeven";
        const string AUDIO_MISSION_TIMER_SIX = "MissionTimerSix";
        const string AUDIO_MISSION_TIMER_FIVE = "MissionTimerFive";
        const string AUDIO_MISSION_TIMER_FOUR = "MissionTimerFour";
        const string AUDIO_MISSION_TIMER_THREE = "MissionTimerThree";
        const string AUDIO_MISSION_TIMER_TWO = "MissionTimerTwo";
        const string AUDIO_MISSION_TIMER_ONE = "MissionTimerOne";
        const string AUDIO_MISSION_TIMER_COMPLETE = "MissionTimerComplete";

        /// <summary>
        /// The difficulty the scenario is played at.
        /// </summary>
        DifficultyModifier ActiveDifficultyModifier { get; }

        /// <summary>
        /// The length, in seconds, of the scenario's mission timer, and the stat mods applied to
        /// the timer.
        /// </summary>
        float timerDuration { get; }

        System.Collections.Generic.List<StatMod> TimerModifiers { get; }

        MissionPhase setsCompletionState { get; }

        /// <summary>
        /// True while the scenario moves the players from waypoint to waypoint by jumping.
        /// </summary>
        bool waypointJumping { get; }

        Transform ActiveWaypoint { get; set; }

        Transform FindWaypoint(MissionBehaviour behaviour);
    }
}
