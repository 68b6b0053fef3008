using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A carryable socket of the legacy shield module: it keeps the shield of the carryable it
    /// holds, so the module can sync that shield's amount.
    /// </summary>
    public class LegacyShieldSocket : CarryablesSocket
    {
        /// <summary>
        /// The shield of the carryable held; null when the socket holds none.
        /// </summary>
        public CarryableShield CarryableShield;

        public override void Awake()
        {
            base.Awake();
            OnAcquireCarryable += CacheShield;
            OnRemoveCarryable += ClearShield;
        }

        private void CacheShield(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
            CarryableShield = carryable != null ? carryable.GetComponent<CarryableShield>() : null;
        }

        private void ClearShield(ICarrier carrier, CarryableObject carryable)
        {
            CarryableShield = null;
        }
    }
}
