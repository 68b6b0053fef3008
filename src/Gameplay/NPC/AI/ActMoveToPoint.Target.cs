using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActMoveToPoint
    {
        private OrbitObject _target;

        /// <summary>
        /// The object the move heads for; setting it moves the target point to the object's place.
        /// </summary>
        public OrbitObject target
        {
            get => _target;
            set
            {
                _target = value;
                if (value != null)
                {
                    TargetPoint = value.transform.position;
                }
            }
        }

        /// <summary>
        /// Extra speed the behaviour running the move adds, as a fraction (0.2 is 20% faster); 0 is none.
        /// </summary>
        public float speedModifier;

        /// <summary>
        /// Meters from the mover to the target point now.
        /// </summary>
        public float DistanceToTarget => Vector3.Distance(CurrentPosition, TargetPoint);
    }
}
