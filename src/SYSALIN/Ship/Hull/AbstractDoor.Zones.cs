using SYSALIN.Graphics;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The two ship zones a door stands between.
    /// </summary>
    public partial class AbstractDoor
    {
        [SerializeField] public PlayerShipZoneTrigger.ZoneType ZoneA = PlayerShipZoneTrigger.ZoneType.None;
        [SerializeField] public PlayerShipZoneTrigger.ZoneType ZoneB = PlayerShipZoneTrigger.ZoneType.None;

        /// <summary>
        /// True when the door separates <paramref name="zoneA"/> from <paramref name="zoneB"/>, in
        /// either order.
        /// </summary>
        public bool DisconnectsZones(PlayerShipZoneTrigger.ZoneType zoneA, PlayerShipZoneTrigger.ZoneType zoneB)
        {
            return (ZoneA == zoneA && ZoneB == zoneB) || (ZoneA == zoneB && ZoneB == zoneA);
        }
    }
}
