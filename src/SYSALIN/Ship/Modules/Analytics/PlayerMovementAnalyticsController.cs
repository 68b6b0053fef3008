using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The movement events of the current trip, gathered until the helm sends the trip off.
    /// </summary>
    public static class PlayerMovementAnalyticsController
    {
        public static readonly List<PlayerAnalyticsEvent> AnalyticsEvents = new List<PlayerAnalyticsEvent>();

        /// <summary>
        /// Set while an autopilot trip is recorded as saved before it really ended.
        /// </summary>
        public static bool FakeAutopilotSave;

        /// <summary>
        /// How far the ship was pushed back at the end of the trip.
        /// </summary>
        public static Vector3 FinalBounceBack;

        public static void Record(AnalyticEventName eventName)
        {
            AnalyticsEvents.Add(PlayerAnalyticsController.BuildPlayerAnalyticEvent(eventName));
        }
    }
}
