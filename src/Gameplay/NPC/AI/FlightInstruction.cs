using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// What the movement controller is told to do next; the kinds are in FlightInstructions.cs.
    /// </summary>
    public abstract partial class FlightInstruction
    {
        /// <summary>
        /// The far direction to face: the far target when heading somewhere, the forward of the
        /// rotation to hold, or none when stopping.
        /// </summary>
        public Vector3 NextFar
        {
            get
            {
                switch (this)
                {
                    case FITowardsTarget towards:
                        return towards.FarTarget;
                    case FIStopAndRotateTo rotateTo:
                        return rotateTo.TargetRotation * Vector3.forward;
                    default:
                        return Vector3.zero;
                }
            }
        }

        public Vector3 NextNear => this is FITowardsTarget towards ? towards.NearTarget : Vector3.zero;
    }
}
