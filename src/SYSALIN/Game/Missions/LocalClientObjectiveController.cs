using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The local client's view of the missions: which have started and not yet ended, and notices
    /// when one is created or ends (with its result).
    /// </summary>
    public class LocalClientObjectiveController
    {
        public static LocalClientObjectiveController Instance { get; } = new LocalClientObjectiveController();

        public readonly List<Mission> ActiveMissions = new List<Mission>();

        public event Action<Mission> MissionCreated;
        public event Action<Mission, MissionResult> MissionEnded;

        public readonly Dictionary<Mission, Action<MissionResult>> _endHandlers = new Dictionary<Mission, Action<MissionResult>>();

        public LocalClientObjectiveController()
        {
            Mission.OnMissionStart += OnMissionStarted;
        }

        public void OnMissionStarted(Mission mission)
        {
            if (mission == null || ActiveMissions.Contains(mission)) return;
            ActiveMissions.Add(mission);

            Action<MissionResult> onEnded = result => OnMissionEnded(mission, result);
            _endHandlers[mission] = onEnded;
            mission.missionEnded += onEnded;

            MissionCreated?.Invoke(mission);
        }

        public void OnMissionEnded(Mission mission, MissionResult result)
        {
            if (_endHandlers.TryGetValue(mission, out var onEnded))
            {
                mission.missionEnded -= onEnded;
                _endHandlers.Remove(mission);
            }
            ActiveMissions.Remove(mission);
            MissionEnded?.Invoke(mission, result);
        }

        /// <summary>
        /// Calls the handler for each mission created from now on, and first for each mission
        /// already running when includeExisting is set. Returns the call that stops it.
        /// </summary>
        public Action ListenForMissionCreated(bool includeExisting, Action<Mission> handler)
        {
            MissionCreated += handler;
            if (includeExisting)
            {
                foreach (var mission in ActiveMissions.ToArray())
                {
                    handler(mission);
                }
            }
            return () => MissionCreated -= handler;
        }

        /// <summary>
        /// Calls the handler for each mission that ends from now on, with its result. Missions that
        /// ended before are gone from the list, so includeExisting has none to replay. Returns the
        /// call that stops it.
        /// </summary>
        public Action ListenForMissionEnded(bool includeExisting, Action<Mission, MissionResult> handler)
        {
            MissionEnded += handler;
            return () => MissionEnded -= handler;
        }
    }
}
