using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The local client's view of the missions, built on MissionProvider: which have started and
    /// not yet ended, and listeners for missions created and ended (with their result).
    /// </summary>
    public class LocalClientObjectiveController
    {
        public static LocalClientObjectiveController Instance { get; } = new LocalClientObjectiveController();

        public readonly List<Mission> ActiveMissions = new List<Mission>();

        public LocalClientObjectiveController()
        {
            MissionProvider.missionStartedListeners += OnMissionStarted;
            MissionProvider.missionEndedListeners += OnMissionEnded;
        }

        public void OnMissionStarted(Mission mission)
        {
            if (mission != null && !ActiveMissions.Contains(mission)) ActiveMissions.Add(mission);
        }

        public void OnMissionEnded(Mission mission, MissionResult result)
        {
            ActiveMissions.Remove(mission);
        }

        /// <summary>
        /// Calls the handler for each mission started from now on, and first for each mission
        /// already running when includeExisting is set. Returns the call that stops it.
        /// </summary>
        public Action ListenForMissionCreated(bool includeExisting, Action<Mission> handler)
        {
            MissionProvider.missionStartedListeners += handler;
            if (includeExisting)
            {
                foreach (var mission in ActiveMissions.ToArray())
                {
                    handler(mission);
                }
            }
            return () => MissionProvider.missionStartedListeners -= handler;
        }

        /// <summary>
        /// Calls the handler for each mission that ends from now on, with its result. Missions that
        /// ended before are no longer kept, so includeExisting has none to replay. Returns the call
        /// that stops it.
        /// </summary>
        public Action ListenForMissionEnded(bool includeExisting, Action<Mission, MissionResult> handler)
        {
            MissionProvider.missionEndedListeners += handler;
            return () => MissionProvider.missionEndedListeners -= handler;
        }
    }
}
