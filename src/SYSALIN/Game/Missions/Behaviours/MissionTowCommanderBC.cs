using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Tow objective: the commander target has to be towed.
    /// </summary>
    [Serializable]
    public class MissionTowCommanderBC : MissionBehaviour
    {
    }
}
