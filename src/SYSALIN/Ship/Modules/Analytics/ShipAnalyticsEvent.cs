using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The ship's state for analytics: where it is, and its faction, id and owner. Sending it
    /// writes it to the analytics log.
    /// </summary>
    public class ShipAnalyticsEvent
    {
        public string Current_Subzone = "Unknown";
        public string Current_Habzone = "Unknown";
        public string Ship_Faction;
        public string Ship_ID;
        public string Ship_Owner;

        /// <summary>
        /// Every ship event sent, in order.
        /// </summary>
        public static readonly List<ShipAnalyticsEvent> Sent = new List<ShipAnalyticsEvent>();

        public void SendEvent()
        {
            Sent.Add(this);
            Debug.Log($"[Analytics] ship {Ship_ID} of {Ship_Owner} ({Ship_Faction}) in {Current_Habzone}/{Current_Subzone}");
        }
    }
}
