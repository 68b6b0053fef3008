using System;

namespace SYSALIN.Game.Missions
{
    public partial class MissionManager
    {
        /// <summary>
        /// Raised with each behaviour that reports itself completed.
        /// </summary>
        public static event Action<MissionBehaviour> BehaviourCompleted;

        public static void OnCompleted(MissionBehaviour behaviour)
        {
            BehaviourCompleted?.Invoke(behaviour);
        }
    }
}
