using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Union objective: the targets are priority targets of a joined mission.
    /// </summary>
    [Serializable]
    public class MissionUnionBC : MissionBehaviour
    {
    }
}
