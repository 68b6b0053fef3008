using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Events;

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

        private TargetLockState _state;

        /// <summary>
        /// Raised with the new state whenever the slot's lock state changes.
        /// </summary>
        public readonly UnityEvent<TargetLockState> OnStatusChange = new UnityEvent<TargetLockState>();

        public TargetLockState State
        {
            get => _state;
            set
            {
                if (_state == value)
                {
                    return;
                }
                _state = value;
                OnStatusChange.Invoke(value);
            }
        }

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
