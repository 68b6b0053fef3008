using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Logs, for each signal the crew receives, the seconds until the ship's horn answers it.
    /// Logging starts with StartTrackingAll.
    /// </summary>
    public class HornEventLogger
    {
        public readonly List<float> SignalReceiptToHornTimes = new List<float>();

        public bool IsTracking { get; private set; }

        float? _signalReceivedAt;

        public void StartTrackingAll()
        {
            IsTracking = true;
        }

        public void OnSignalReceived()
        {
            if (IsTracking) _signalReceivedAt = Time.time;
        }

        public void OnHornSounded()
        {
            if (!IsTracking || _signalReceivedAt == null) return;
            SignalReceiptToHornTimes.Add(Time.time - _signalReceivedAt.Value);
            _signalReceivedAt = null;
        }
    }
}
