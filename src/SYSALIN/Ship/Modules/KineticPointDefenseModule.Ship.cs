using System.Linq;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The point defense as part of its ship: its power, the ship and reactor it reads, its
    /// turret mount and strikers, and the barrels' spin-up while it tracks a target.
    /// </summary>
    public partial class KineticPointDefenseModule
    {
        /// <summary>
        /// The barrels' strikers; the first one idles round while there is nothing to shoot.
        /// </summary>
        [SerializeField] public Transform[] Strikers = new Transform[0];

        private ShipDefinition _shipDefinition;
        private Mount _mount;
        private bool _wasWarmingUp;

        /// <summary>
        /// True while the module's power drain is on.
        /// </summary>
        public bool HasPower => PowerDrain != null && PowerDrain.IsPowered();

        /// <summary>
        /// The ship the module is built on.
        /// </summary>
        public ShipDefinition ShipDefinition => _shipDefinition ??= new ShipDefinition(GetComponentInParent<PlayerControlledShip>());

        /// <summary>
        /// The ship's reactor: the first reactor among the modules the ship has taken in; null
        /// while it has none.
        /// </summary>
        public ReactorModule _shipReactorModule => ShipDefinition.Ship != null
            ? ShipDefinition.Ship.ShipModules.OfType<ReactorModule>().FirstOrDefault()
            : null;

        /// <summary>
        /// The turret mount under the module that turns toward the target.
        /// </summary>
        public Mount Mount => _mount != null ? _mount : (_mount = GetComponentInChildren<Mount>());

        /// <summary>
        /// The barrels spin up while the turret tracks its target, over the tracking time before
        /// the burst.
        /// </summary>
        public float barrelSpinUpTime => TrackingTimeBeforeBurst;

        public bool isWarmingUp => _state == LogicState.TargetAcquired;

        public float _currentSpinUpProgress =>
            isWarmingUp && barrelSpinUpTime > 0f ? Mathf.Clamp01(_timeInState / barrelSpinUpTime) : 0f;

        /// <summary>
        /// The projectile the turret is on now; null without one.
        /// </summary>
        public IDamageReceiver target => _targetProjectile;

        /// <summary>
        /// The target is still there to shoot: it exists, is alive and is within tracking range.
        /// </summary>
        public bool IsPhysicallyViable(IDamageReceiver receiver)
        {
            return receiver != null && receiver.Transform != null && receiver.IsAlive
                && Vector3.Distance(receiver.Transform.position, transform.position) <= TrackingRange;
        }

        /// <summary>
        /// Tells the barrels when the spin-up starts and stops.
        /// </summary>
        public void Update()
        {
            if (isWarmingUp == _wasWarmingUp)
            {
                return;
            }

            _wasWarmingUp = isWarmingUp;
            if (_wasWarmingUp)
            {
                OnSpinUp?.Invoke();
            }
            else
            {
                OnSpinDown?.Invoke();
            }
        }
    }
}
