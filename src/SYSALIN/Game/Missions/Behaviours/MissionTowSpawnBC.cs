using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Tow objective: the spawned target has to be towed.
    /// </summary>
    [Serializable]
    public class MissionTowSpawnBC : MissionBehaviour
    {
    }
}
