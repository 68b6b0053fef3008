using System;
using SYSALIN.Ship.Scanning;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Download objective: a timer runs while the ship's scan component downloads from the targets.
    /// </summary>
    [Serializable]
    public class MissionDownloadBC : MissionBehaviour
    {
        [NonSerialized] public ScanComponent _scanComponent;

        /// <summary>
        /// The timer behaviour that measures the download.
        /// </summary>
        public MissionBehaviour _waitTimer;
    }
}
