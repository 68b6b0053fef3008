using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The mission's behaviour states by index, as the mission manager walks them, and ending the
    /// mission.
    /// </summary>
    public partial class Mission
    {
        /// <summary>
        /// The behaviour states, in order.
        /// </summary>
        public MissionBehaviourState[] behaviourState => BehaviourStates != null ? BehaviourStates.ToArray() : new MissionBehaviourState[0];

        /// <summary>
        /// The behaviour of the state at the index.
        /// </summary>
        public MissionBehaviour GetBehaviour(int index)
        {
            return BehaviourStates[index].Behaviour;
        }

        /// <summary>
        /// The phase of the state at the index.
        /// </summary>
        public MissionPhase GetBehaviourState(int index)
        {
            return BehaviourStates[index].Phase;
        }

        /// <summary>
        /// Ends every behaviour state with the result, then stops listening to their phases.
        /// </summary>
        public void End(MissionResult result)
        {
            EndMission(result);
            TearDown();
        }
    }
}
