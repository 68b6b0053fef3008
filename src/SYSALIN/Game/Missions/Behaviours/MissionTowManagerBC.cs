using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Tow objective: the manager target has to be towed.
    /// </summary>
    [Serializable]
    public class MissionTowManagerBC : MissionBehaviour
    {
    }
}
