using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Per-mission notifications for its views: a behaviour state changing phase, and the
    /// mission ending with its result.
    /// </summary>
    public partial class Mission
    {
        public event Action<MissionBehaviourState> missionStateChange;
        public event Action<MissionResult> missionEnded;
    }
}
