using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Flies towards a target until the unit is within a given distance of it.
    /// </summary>
    [Serializable]
    public class BehMoveToTargetRelative : BaseBehaviour
    {
        public ActMoveToTarget moveAction;

        /// <summary>
        /// The object moved towards.
        /// </summary>
        public OrbitObject Target;

        /// <summary>
        /// How near the target (in meters) the unit stops.
        /// </summary>
        public float Distance;

        public override NPCState State => NPCState.Approach;

        public BehMoveToTargetRelative(OrbitObject target, float distance)
        {
            Target = target;
            Distance = distance;
        }

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            moveAction = new ActMoveToTarget();
            moveAction.Initialize(ai, this);
            moveAction.Target = Target;
        }

        public override void Tick()
        {
            if (IsCompleted() || moveAction == null)
            {
                return;
            }

            moveAction.Target = Target;
            moveAction.Tick();
        }

        /// <summary>
        /// Takes an order to move on with engaging while its own target is still out of reach.
        /// </summary>
        public override bool TryActivateBehaviour(BaseCommand command)
        {
            return command is CommandAggressiveMove && !IsCompleted();
        }

        /// <summary>
        /// Done once the target is gone or dead, or the unit is within Distance of it.
        /// </summary>
        public override bool IsCompleted()
        {
            if (Target == null || Target.IsDead)
            {
                return true;
            }

            if (ai == null)
            {
                return false;
            }

            return (Target.Position - ai.transform.position).sqrMagnitude <= Distance * Distance;
        }
    }
}
