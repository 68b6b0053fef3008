using System;

namespace SYSALIN.Game.Missions
{
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// Raised when the phase of the state that runs this behaviour changes; listens on that
        /// state, so it is only heard once the behaviour runs.
        /// </summary>
        public event Action<MissionBehaviourState> StateChanged
        {
            add
            {
                if (OwnerBehaviourState != null)
                    OwnerBehaviourState.PhaseChanged += value;
            }
            remove
            {
                if (OwnerBehaviourState != null)
                    OwnerBehaviourState.PhaseChanged -= value;
            }
        }
    }
}
