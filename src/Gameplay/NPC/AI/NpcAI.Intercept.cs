using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Settings an intercepting NPC uses when it turns around and comes back at its target.
    /// </summary>
    [Serializable]
    public class InterceptorOptions
    {
        /// <summary>
        /// Degrees: once the ship faces its next path within this angle the turn-around ends.
        /// </summary>
        public float StartBreakThreshold = 10f;

        /// <summary>
        /// The reach offset (a fraction of the target's orbit radius) used on later approaches.
        /// </summary>
        public float ReachDistancePercentOffsetThreshold = 0.25f;
    }

    public partial class NpcAI
    {
        public InterceptorOptions InterceptorOptions = new InterceptorOptions();

        /// <summary>
        /// A new straight path from the NPC to the target, reached at the target's orbit radius.
        /// </summary>
        public DataPathCalculatorToTarget RegenerateToTargetPathData(OrbitObject target)
        {
            return new DataPathCalculatorToTarget
            {
                _orbitObject = target,
                FromPoint = AgentPosition,
                ToPoint = target != null ? target.transform.position : AgentPosition,
                ReachDistance = target != null ? target.OrbitRadius : 0f
            };
        }

        /// <summary>
        /// The behaviour that ran before the active one; null until the AI has switched once.
        /// </summary>
        public BaseBehaviour PreviousBehaviour { get; private set; }

        /// <summary>
        /// Goes back to the given behaviour (the previous one when null is given).
        /// </summary>
        public void ResumeBehaviour(BaseBehaviour behaviour)
        {
            behaviour ??= PreviousBehaviour;
            if (behaviour != null)
            {
                SwitchBehaviour(behaviour);
            }
        }
    }
}
