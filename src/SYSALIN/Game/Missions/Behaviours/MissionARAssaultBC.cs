using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Assault objective: priority targets have to be destroyed in the sector.
    /// </summary>
    [Serializable]
    public class MissionARAssaultBC : MissionBehaviour
    {
    }
}
