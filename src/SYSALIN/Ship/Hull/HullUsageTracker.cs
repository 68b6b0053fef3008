using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Times how long the ship's hull is in use during a session: from StartTimer to StopTimer.
    /// </summary>
    public class HullUsageTracker
    {
        public float UsageSeconds { get; private set; }

        public bool IsRunning => _startedAt != null;

        float? _startedAt;

        public void StartTimer()
        {
            if (_startedAt == null) _startedAt = Time.time;
        }

        public void StopTimer()
        {
            if (_startedAt == null) return;
            UsageSeconds += Time.time - _startedAt.Value;
            _startedAt = null;
        }
    }
}
