using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Where the player's ship was at one moment of a trip, and what happened there.
    /// </summary>
    public class PlayerAnalyticsEvent
    {
        public AnalyticEventName AnalyticEventName;
        public Vector3 Position;
        public Segment Segment;
        public string Subzone = "Unknown";
        public string Habzone = "Unknown";
        public float Time;
    }
}
