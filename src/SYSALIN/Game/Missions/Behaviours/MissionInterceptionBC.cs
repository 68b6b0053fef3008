using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Interception objective: priority targets have to be stopped before they get away.
    /// </summary>
    [Serializable]
    public class MissionInterceptionBC : MissionBehaviour
    {
    }
}
