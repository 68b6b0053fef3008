using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Builds analytics events of the local player's ship from where it is now.
    /// </summary>
    public static class PlayerAnalyticsController
    {
        /// <summary>
        /// The place the player's ship is at now; at the origin when there is no ship.
        /// </summary>
        public static Transform TrackedShip;

        public static PlayerAnalyticsEvent BuildPlayerAnalyticEvent(AnalyticEventName eventName = AnalyticEventName.None)
        {
            return new PlayerAnalyticsEvent
            {
                AnalyticEventName = eventName,
                Position = TrackedShip != null ? TrackedShip.position : Vector3.zero,
                Time = UnityEngine.Time.time
            };
        }
    }
}
