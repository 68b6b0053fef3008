/*
 * Fires when the consumed carryable is the one the serialized reference resolves to; the sector
 * argument plays no part.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;
using SYSALIN.Client;


namespace SYSALIN.Ship.Status
{
    public class CarryableConsumedEvent : AbstractShipStatusEvent
    {
        [SerializeField] public CsObjectReference objectToTriggerOn;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            mb.OnCarryableConsumed.Listen(OnCarryableConsumed, _listeners);
            base.Setup(mb, vb);
        }

        public void OnCarryableConsumed(CarryableObject orbitObject, GameSessionSector sector)
        {
            // Resolved on each consumption rather than once at Setup.
            var triggerCarryable = objectToTriggerOn.GetActual<CarryableObject>();
            if (orbitObject != triggerCarryable)
                return;

            Fire();
        }
    }
}
