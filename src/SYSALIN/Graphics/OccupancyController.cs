using System;
using System.Collections.Generic;

namespace SYSALIN.Graphics
{
    /// <summary>
    /// Which ship zones the local player stands in, by zone value; the flag marks the centre
    /// corridor. Listeners hear each change.
    /// </summary>
    public class OccupancyController
    {
        public static OccupancyController Instance { get; } = new OccupancyController();

        public readonly Dictionary<int, bool> CurrentZoneType = new Dictionary<int, bool>();

        /// <summary>
        /// Raised after the local player entered or left a zone.
        /// </summary>
        public static event Action ZoneChanged;

        /// <summary>
        /// True while the local player stands in the centre corridor.
        /// </summary>
        public bool InCenterCorridor
        {
            get
            {
                foreach (var isCenter in CurrentZoneType.Values)
                {
                    if (isCenter)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public static void UpdateZoneChanged()
        {
            ZoneChanged?.Invoke();
        }
    }
}
