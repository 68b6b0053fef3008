/*
 * Builds ship loadout data, either empty or around an existing list of ship loadouts.
 */
using System.Collections.Generic;

namespace SYSALIN.Profile
{
    public partial class PlayerShipLoadoutData
    {
        public PlayerShipLoadoutData()
        {
        }

        /// <summary>
        /// Holds the given ship loadouts.
        /// </summary>
        public PlayerShipLoadoutData(List<ShipLoadoutProfile> loadouts)
        {
            // Null leaves loadoutProfiles at its initial value; a given list is kept by reference,
            // not copied.
            if (loadouts != null)
            {
                loadoutProfiles = loadouts;
            }
        }
    }
}
