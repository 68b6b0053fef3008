using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// Lets a status event through at most once per its maximum frequency, in seconds.
    /// </summary>
    public class ShipLogEventGate
    {
        private readonly Dictionary<AbstractShipStatusEvent, float> _lastPassed = new Dictionary<AbstractShipStatusEvent, float>();

        /// <summary>
        /// True, and the time is noted, when the event has not passed within the last
        /// <see cref="AbstractShipStatusEvent.MaximumFrequency"/> seconds.
        /// </summary>
        public bool HasBeenLongEnoughSinceLast(AbstractShipStatusEvent statusEvent)
        {
            var now = Time.time;
            if (_lastPassed.TryGetValue(statusEvent, out var last) && now - last < statusEvent.MaximumFrequency)
            {
                return false;
            }
            _lastPassed[statusEvent] = now;
            return true;
        }
    }
}
