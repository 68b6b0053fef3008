using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Protect objective: the targets have to survive until the timer runs out.
    /// </summary>
    [Serializable]
    public class MissionProtectBC : MissionBehaviour
    {
        /// <summary>
        /// The timer behaviour that measures how long the targets must hold.
        /// </summary>
        public MissionBehaviour _waitTimer;
    }
}
