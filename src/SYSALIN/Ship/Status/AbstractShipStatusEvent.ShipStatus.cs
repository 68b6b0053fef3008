using System;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// The ship status an event listens to, and the checks that report both edges of a condition.
    /// </summary>
    public abstract partial class AbstractShipStatusEvent
    {
        /// <summary>
        /// After firing, the event waits for its condition to drop before it may fire again, so
        /// both the rise and the fall of the condition count.
        /// </summary>
        public const CheckResult CheckBoth = CheckResult.CheckTrue;

        /// <summary>
        /// The status found beside the controller that initialised this event; null until then.
        /// </summary>
        [NonSerialized] public ShipStatus _shipStatus;

        /// <summary>
        /// The ship status this event listens to: the one beside its controller, else the ship
        /// status the game asks about.
        /// </summary>
        public ShipStatus shipStatus => _shipStatus != null ? _shipStatus : ShipStatus.Instance;

        /// <summary>
        /// The player ship this event's status sits on, else the local player's ship.
        /// </summary>
        public SYSALIN.Space.PlayerControlledShip OwnShip =>
            shipStatus != null && shipStatus.OwnerShipController != null
                ? shipStatus.OwnerShipController
                : SYSALIN.Space.PlayerControlledShip.LocalPlayerShip;

        /// <summary>
        /// The object whose change was checked last.
        /// </summary>
        [NonSerialized] public UnityEngine.Object lastCheckedObject;

        /// <summary>
        /// The check with the default follow-up, in a form that can listen to a flag event.
        /// </summary>
        public void CheckState(bool condition)
        {
            CheckState(condition, CheckResult.CheckTrue, false);
        }

        /// <summary>
        /// The check for one object's change; the object is kept as <see cref="lastCheckedObject"/>.
        /// </summary>
        public void CheckState(bool condition, CheckResult stateAfterFire, UnityEngine.Object changedObject)
        {
            lastCheckedObject = changedObject;
            CheckState(condition, stateAfterFire, false);
        }
    }
}
