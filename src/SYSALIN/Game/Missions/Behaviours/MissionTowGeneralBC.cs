using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Tow objective: the general target has to be towed.
    /// </summary>
    [Serializable]
    public class MissionTowGeneralBC : MissionBehaviour
    {
    }
}
