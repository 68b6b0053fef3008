using System;
using SYSALIN.Ship.Scanning;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Retrieve objective: the targets have to be scanned by the ship's scan component and brought back.
    /// </summary>
    [Serializable]
    public class MissionRetrieveBC : MissionBehaviour
    {
        [NonSerialized] public ScanComponent _scanComponent;
    }
}
