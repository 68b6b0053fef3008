using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Cleanse objective: the targets in the sector have to be cleared; shown with the cleanse panel.
    /// </summary>
    [Serializable]
    public class MissionCleanseBC : MissionBehaviour
    {
    }
}
