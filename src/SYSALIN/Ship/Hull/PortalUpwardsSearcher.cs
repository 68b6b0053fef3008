using Gameplay.Atmosphere;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Finds the room portal a door belongs to by looking up its parents.
    /// </summary>
    public static class PortalUpwardsSearcher
    {
        /// <summary>
        /// The nearest portal on <paramref name="start"/> or above it, or null.
        /// </summary>
        public static RoomPortal FindClosestPortalByUpwardsSearch(Transform start)
        {
            return start != null ? start.GetComponentInParent<RoomPortal>() : null;
        }
    }
}
