/*
 * Becomes true when a carrier picks up or drops a carryable that passes the configured carrier,
 * carryable and ownership filters. Activate subscribes to the required carrier's acquire and
 * remove events, chosen by the action flags, and registers each unsubscribe in listeners. Both
 * handlers run the same match test. A miss sets the value false unless triggerStaysTrue is set, so
 * the value follows only the latest event.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using Gameplay.Carryables;
using UnityEngine;
// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class CarryableHandling : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public CsObjectReference carrierRequired;
        [Space]
        [SerializeField]
        public HandlingAction action;
        /// <summary>
        /// Flags: a value with both bits set makes Activate subscribe to both events, and then
        /// either a matching pick-up or a matching drop sets the condition true.
        /// </summary>
        [Flags]
        public enum HandlingAction
        {
            PickedUp = 1 << 0, Dropped = 1 << 1
        }

        [SerializeField]
        public CsObjectReference carryableRequired;
        [Space]
        [SerializeField]
        public bool triggerStaysTrue;
        [SerializeField]
        public bool LocalPlayerCarrierOnly;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // Both branches call carrierRequired.GetObject, so carrierRequired must be set here
            // even though CarrierIsCorrect accepts null.
            // Deactivate clears listeners, which removes each handler from the same carrier.
            if ((action & HandlingAction.PickedUp) > 0)
            {
                var pickUpCarrier = carrierRequired.GetObject<ICarrier>();
                // The wrapper drops the event's third argument. It is kept in a local so that the
                // unsubscribe lambda removes this exact delegate instance.
                Action<ICarrier, CarryableObject, ICarrier> onPickUp = (carrier, carryable, _) => OnCarryablePickUp(carrier, carryable);
                pickUpCarrier.OnAcquireCarryable += onPickUp;
                listeners.Add(() => pickUpCarrier.OnAcquireCarryable -= onPickUp);
            }

            if ((action & HandlingAction.Dropped) > 0)
            {
                var dropCarrier = carrierRequired.GetObject<ICarrier>();
                dropCarrier.OnRemoveCarryable += OnCarryableDropped;
                listeners.Add(() => dropCarrier.OnRemoveCarryable -= OnCarryableDropped);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CarrierIsCorrect(ICarrier carrier)
        {
            // For example, with LocalPlayerCarrierOnly set, a carrier that is not IsMine fails at
            // once. With a null carrierRequired, any carrier passes the second test.
            return (!LocalPlayerCarrierOnly || carrier.IsMine) && ((carrierRequired == null || carrierRequired.GetObject<ICarrier>() == carrier));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            // Resets without raising OnConditionChanged.
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCarryablePickUp(ICarrier carrier, SYSALIN.Objects.CarryableObject carryable)
        {
            // On a match, the context names the Player component found on the carrier's Owner, or
            // no player if there is no owner. A mismatch clears the value unless triggerStaysTrue
            // keeps it.
            if (CarrierIsCorrect(carrier) && (carryableRequired == null || carryableRequired.GetObject<CarryableObject>() == carryable))
                SetValue(true, BuildContext(this, carrier.Owner != null ? carrier.Owner.GetComponent<SYSALIN.Game.Player.Player>() : null));
            else if (!triggerStaysTrue)
                SetValue(false, BuildContext(this));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCarryableDropped(ICarrier carrier, SYSALIN.Objects.CarryableObject carryable)
        {
            // Same test and outcome as a pick-up, so a matching drop also sets the value true
            // rather than false.
            if (CarrierIsCorrect(carrier) && (carryableRequired == null || carryableRequired.GetObject<CarryableObject>() == carryable))
                SetValue(true, BuildContext(this, carrier.Owner != null ? carrier.Owner.GetComponent<SYSALIN.Game.Player.Player>() : null));
            else if (!triggerStaysTrue)
                SetValue(false, BuildContext(this));
        }
    }
}
