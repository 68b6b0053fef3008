/*
 * Fires when one configured carrier picks up or drops one configured carryable. Setup subscribes a
 * single handler chosen by triggerAction. That handler resolves both serialized references at
 * event time and fires only when both equal the objects reported by the bus.
 */
using SYSALIN.Client;
using SYSALIN.Client.Utils;
using SYSALIN.Network;
using SYSALIN.Objects;
using Gameplay.Carryables;
using System;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class CarrierActionEvent : AbstractShipStatusEvent
    {
        [Serializable]
        public enum TriggerAction { PickedUp, Dropped }

        [SerializeField] public CsObjectReference carryableRequired;
        [SerializeField] public TriggerAction triggerAction;
        [SerializeField] public CsObjectReference carrierRequired;

        /// <summary>
        /// Only the chosen action is subscribed, so one asset reacts either to pickups or to drops,
        /// never both.
        /// </summary>
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            switch (triggerAction)
            {
                case TriggerAction.PickedUp:
                    mb.OnCarrierPayloadChanged.Listen(OnCarryablePickUp, _listeners);
                    break;
                case TriggerAction.Dropped:
                    mb.OnCarrierPayloadChangedToNull.Listen(OnCarryableDropped, _listeners);
                    break;
                default:
                    break;
            }
            
            base.Setup(mb, vb);
        }

        public void OnCarryablePickUp(ICarrier carrier, CarryableObject carryable)
        {
            // Both references are required, so the carryable check comes first and the carrier
            // check second.
            if (carryableRequired.GetActual<CarryableObject>() != carryable)
                return;

            if(carrierRequired.GetActual<ICarrier>() != carrier)
                return;

            Fire();
        }

        /// <summary>
        /// Dropping has its own bus event, separate from pickups.
        /// </summary>
        public void OnCarryableDropped(ICarrier carrier, CarryableObject carryable)
        {
            if (carryableRequired.GetActual<CarryableObject>() != carryable)
                return;

            if (carrierRequired.GetActual<ICarrier>() != carrier)
                return;

            Fire();
        }
    }
}
