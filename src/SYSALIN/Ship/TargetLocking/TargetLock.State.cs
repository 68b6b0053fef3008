using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// The slot's lock state: what it is locked on, and the clone object that marks it.
    /// </summary>
    public partial class TargetLock
    {
        /// <summary>
        /// The marker object spawned for this slot; destroyed when the slot is cleared.
        /// </summary>
        public GameObject TargetLockClone;

        public TargetLockState State { get; set; }

        /// <summary>
        /// Locks the slot on <paramref name="target"/>; a null target empties it.
        /// </summary>
        public void Apply(OrbitObject target)
        {
            PreviousTargetObject = TargetObject;
            TargetObject = target;
            State = target != null ? TargetLockState.Locked : TargetLockState.Empty;
        }

        public void Clear()
        {
            Apply(null);
        }

        public bool IsEmpty()
        {
            return TargetObject == null;
        }
    }
}
