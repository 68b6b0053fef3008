using System;
using SYSALIN.Space;

namespace Gameplay.TacticalTargeting
{
    /// <summary>
    /// The ship's scanner as the tactical abilities follow it.
    /// </summary>
    public static class ShipScanner
    {
        /// <summary>
        /// Told with the object each time the scanned object changes.
        /// </summary>
        public static event Action<OrbitObject> ScanChanged;

        /// <summary>
        /// Tells the listeners that the scanner has scanned the object.
        /// </summary>
        public static void NotifyScanChanged(OrbitObject scanned)
        {
            ScanChanged?.Invoke(scanned);
        }
    }
}
