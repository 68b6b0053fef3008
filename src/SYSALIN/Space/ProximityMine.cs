using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// A mine in a sector: it locks onto the first object that comes within its trigger radius.
    /// </summary>
    public class ProximityMine : OrbitObject, IProximityMine
    {
        [SerializeField] public float triggerRadius = 50f;

        public OrbitObject AttachedObject { get; private set; }

        /// <summary>
        /// Locks onto <paramref name="target"/> when it is within the trigger radius and nothing
        /// is locked yet; true when this call locked it.
        /// </summary>
        public bool TryAttach(OrbitObject target)
        {
            if (AttachedObject != null || target == null || target == this) return false;
            if ((target.transform.position - transform.position).sqrMagnitude > triggerRadius * triggerRadius) return false;
            AttachedObject = target;
            return true;
        }

        public void Detach()
        {
            AttachedObject = null;
        }
    }
}
