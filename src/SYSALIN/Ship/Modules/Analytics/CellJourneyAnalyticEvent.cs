using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// One trip of a ship: where it left from and arrived, how it jumped, the map it was on and
    /// the ship's owner. Sending it writes it to the analytics log.
    /// </summary>
    public class CellJourneyAnalyticEvent
    {
        public enum Jump_Type
        {
            None,
            Void_Jump,
            Impulse_Jump,
            Autopilot
        }

        public string Cell_Name;
        public Jump_Type Cell_Jump_Type;
        public List<PlayerAnalyticsEvent> Cell_Journey_Arr = new List<PlayerAnalyticsEvent>();

        public Vector3 Cell_Src_Pos;
        public Segment Cell_Src_Segment;
        public string Cell_Src_Subzone;
        public string Cell_Src_Habzone;

        public Vector3 Cell_Dest_Pos;
        public Segment Cell_Dest_Segment;
        public string Cell_Dest_Subzone;
        public string Cell_Dest_Habzone;

        public string Cell_Map_Name;
        public int Cell_Map_Seed;

        public string Ship_Faction;
        public string Ship_ID;
        public string Ship_Owner;

        /// <summary>
        /// Every journey sent, in order.
        /// </summary>
        public static readonly List<CellJourneyAnalyticEvent> Sent = new List<CellJourneyAnalyticEvent>();

        public void SendEvent()
        {
            Sent.Add(this);
            Debug.Log($"[Analytics] {Cell_Name} {Cell_Jump_Type} from {Cell_Src_Pos} to {Cell_Dest_Pos}");
        }
    }
}
