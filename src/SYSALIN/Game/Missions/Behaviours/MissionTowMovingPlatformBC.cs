using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Tow objective: the moving platform has to be towed.
    /// </summary>
    [Serializable]
    public class MissionTowMovingPlatformBC : MissionBehaviour
    {
    }
}
