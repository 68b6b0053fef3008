using System;

namespace SYSALIN.Game.Missions
{
    public partial class Mission
    {
        /// <summary>
        /// Raised when the mission ends, with its result; the same notice as missionEnded.
        /// </summary>
        public event Action<MissionResult> Ended
        {
            add => missionEnded += value;
            remove => missionEnded -= value;
        }
    }
}
