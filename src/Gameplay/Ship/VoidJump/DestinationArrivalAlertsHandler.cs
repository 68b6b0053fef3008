using System;
using System.Collections.Generic;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The arrival alerts shown to the crew, each once.
    /// </summary>
    public class DestinationArrivalAlertsHandler
    {
        private readonly List<DestinationArrivalAlert> _alerts = new List<DestinationArrivalAlert>();

        public IReadOnlyList<DestinationArrivalAlert> Alerts => _alerts;

        public event Action<DestinationArrivalAlert> AlertAdded;

        /// <summary>
        /// Adds the alert unless an equal one is already shown.
        /// </summary>
        public void Ensure(DestinationArrivalAlert alert)
        {
            if (alert == null || _alerts.Contains(alert))
            {
                return;
            }

            _alerts.Add(alert);
            AlertAdded?.Invoke(alert);
        }

        public void Clear()
        {
            _alerts.Clear();
        }
    }
}
