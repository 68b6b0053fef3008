using System;
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The missions' view of the local session: the player, hull and ship they follow, the door
    /// they lead to next, and each mission's end with its result.
    /// </summary>
    public class MissionController
    {
        public static MissionController Instance { get; } = new MissionController();

        public Player.Player _missionPlayer;
        public ShipHull _hull;
        public PlayerControlledShip _currentPlayerShip;
        public AbstractDoor _nextDoor;

        /// <summary>
        /// Raised when a started mission ends, with the result it ended with.
        /// </summary>
        public event Action<Mission, MissionResult> MissionEnded;

        private readonly HashSet<Mission> followedMissions = new HashSet<Mission>();

        public MissionController()
        {
            Mission.OnMissionStart += OnMissionStarted;

            // Missions already running when the controller is first reached are followed too.
            if (MissionManager.Instance != null && MissionManager.Instance.ActiveMissions != null)
            {
                foreach (Mission mission in MissionManager.Instance.ActiveMissions)
                {
                    OnMissionStarted(mission);
                }
            }
        }

        private void OnMissionStarted(Mission mission)
        {
            if (mission == null || !followedMissions.Add(mission))
            {
                return;
            }

            Action<MissionResult> onEnded = null;
            onEnded = result =>
            {
                mission.missionEnded -= onEnded;
                followedMissions.Remove(mission);
                MissionEnded?.Invoke(mission, result);
            };
            mission.missionEnded += onEnded;
        }
    }
}
