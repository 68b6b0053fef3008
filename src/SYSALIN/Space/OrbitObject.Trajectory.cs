using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The trajectory the object runs on, with the sphere it is in.
        /// </summary>
        public AnchoredObjectTrajectory Trajectory { get; set; } = new AnchoredObjectTrajectory();

        /// <summary>
        /// The object's position in its sector now; null once the object is gone.
        /// </summary>
        public Vector3? currentSectivePosition => this != null ? transform.position : (Vector3?)null;
    }
}
