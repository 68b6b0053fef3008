using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Launch station objective: the station targets are priority targets.
    /// </summary>
    [Serializable]
    public class MissionLaunchStationBC : MissionBehaviour
    {
    }
}
