using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// One place to hear every mission start and end, with the end's result.
    /// </summary>
    public static class MissionProvider
    {
        public static event Action<Mission> missionStartedListeners;

        public static event Action<Mission, MissionResult> missionEndedListeners;

        /// <summary>
        /// Missions whose end is already relayed, so a mission started again is not relayed twice.
        /// </summary>
        private static readonly HashSet<Mission> _relayedMissions = new HashSet<Mission>();

        static MissionProvider()
        {
            Mission.OnMissionStart += OnMissionStart;
        }

        private static void OnMissionStart(Mission mission)
        {
            if (_relayedMissions.Add(mission))
            {
                mission.missionEnded += result => missionEndedListeners?.Invoke(mission, result);
            }
            missionStartedListeners?.Invoke(mission);
        }
    }
}
