using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The mission's behaviours as the mission list shows them.
    /// </summary>
    public partial class Mission
    {
        /// <summary>
        /// The behaviour of each state, in order (states without one are skipped).
        /// </summary>
        public List<MissionBehaviour> missionBehs
        {
            get
            {
                var behaviours = new List<MissionBehaviour>();
                if (BehaviourStates == null) return behaviours;
                foreach (var state in BehaviourStates)
                {
                    if (state.Behaviour != null) behaviours.Add(state.Behaviour);
                }
                return behaviours;
            }
        }
    }
}
