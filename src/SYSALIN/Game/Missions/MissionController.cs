using System;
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

        public MissionController()
        {
            Mission.OnMissionStart += OnMissionStarted;
        }

        private void OnMissionStarted(Mission mission)
        {
            Action<MissionResult> onEnded = null;
            onEnded = result =>
            {
                mission.missionEnded -= onEnded;
                MissionEnded?.Invoke(mission, result);
            };
            mission.missionEnded += onEnded;
        }
    }
}
