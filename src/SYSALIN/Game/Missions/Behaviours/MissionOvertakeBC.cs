using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Overtake objective: the targets have to be taken over.
    /// </summary>
    [Serializable]
    public class MissionOvertakeBC : MissionBehaviour
    {
    }
}
