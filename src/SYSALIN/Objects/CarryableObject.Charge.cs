using System;
using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// Where a carryable is: carried, being attracted, placed in a socket, or lying loose.
        /// </summary>
        public enum CarryableState
        {
            OnGround,
            Carried,
            Attracted,
            Placed
        }

        public CarryableState State
        {
            get
            {
                if (IsBeingCarried)
                    return CarryableState.Carried;
                if (IsBeingAttracted)
                    return CarryableState.Attracted;
                if (IsPlaced)
                    return CarryableState.Placed;
                return CarryableState.OnGround;
            }
        }

        /// <summary>
        /// The collider that takes in the whole carryable.
        /// </summary>
        public Collider merged => CarryCollider;

        private Action _onReachedFullCharge;
        private bool _fullChargeHooked;

        /// <summary>
        /// Raised when a resource container's amount is set at or above its maximum.
        /// </summary>
        public event Action OnReachedFullCharge
        {
            add
            {
                _onReachedFullCharge += value;
                if (!_fullChargeHooked && this is SYSALIN.Ship.Object.ResourceContainer container)
                {
                    _fullChargeHooked = true;
                    container.OnResourceUpdated += () =>
                    {
                        if (container.Amount >= container.MaxAmount)
                            _onReachedFullCharge?.Invoke();
                    };
                }
            }
            remove => _onReachedFullCharge -= value;
        }
    }
}
