using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Protect objective for neutral targets: they have to survive.
    /// </summary>
    [Serializable]
    public class MissionNeutralProtectBC : MissionBehaviour
    {
    }
}
