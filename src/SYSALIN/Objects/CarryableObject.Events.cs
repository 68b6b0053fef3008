/*
 * Creates a carryable's event object the first time it is asked for, and from then on turns each
 * carry into an onCarryableAdded call that names both the new carrier and the one before it.
 * Carries made before that first request are not reported.
 */
using System;
using Gameplay.Carryables;

namespace SYSALIN.Objects
{
    /// <summary>
    /// A carryable's events for those who watch it: onCarryableAdded is told the carrier that took
    /// it, the carryable and the carrier it had before.
    /// </summary>
    public class CarryableObjectEvents
    {
        public event Action<ICarrier, CarryableObject, ICarrier> onCarryableAdded;

        public void RaiseCarryableAdded(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
            onCarryableAdded?.Invoke(carrier, carryable, previousCarrier);
        }
    }

    public partial class CarryableObject
    {
        private CarryableObjectEvents _carryableEvents;
        private ICarrier _lastKnownCarrier;

        public CarryableObjectEvents CarryableEvents
        {
            get
            {
                if (_carryableEvents == null)
                {
                    _carryableEvents = new CarryableObjectEvents();
                    // Seeds the previous carrier, so the first reported carry names whoever held
                    // the object when the events were first requested.
                    _lastKnownCarrier = carrier;
                    OnCarried += OnCarriedForEvents;
                }
                return _carryableEvents;
            }
        }

        public void OnCarriedForEvents(ICarrier newCarrier)
        {
            var previous = _lastKnownCarrier;
            _lastKnownCarrier = newCarrier;
            // A release (null) is remembered but not raised. So A takes it, drops it, then B takes
            // it: B is reported with a null previous carrier, not A.
            if (newCarrier != null)
                _carryableEvents.RaiseCarryableAdded(newCarrier, this, previous);
        }
    }
}
