using System.Collections.Generic;
using SYSALIN.Profile;

namespace SYSALIN.Cloud
{
    /// <summary>
    /// Layer in the ship loadout chain: reads come from the next layer; each change is passed on
    /// and the ship loadouts are uploaded.
    /// </summary>
    public class CloudShipLoadoutSync : ChainOfResponsibility<IShipLoadoutController>, IShipLoadoutController
    {
        public IReadOnlyList<IShipLoadoutProfile> Loadouts => _successor?.Loadouts;

        /// <summary>
        /// Adds the loadout in the next layer and uploads the ship loadouts.
        /// </summary>
        public void CreateNewLoadout(ShipLoadoutProfile loadoutProfile)
        {
            _successor.CreateNewLoadout(loadoutProfile);
            CloudProfileWriter.WriteShipLoadouts(_successor);
        }

        public void RemoveLoadout(string name)
        {
            _successor.RemoveLoadout(name);
            CloudProfileWriter.WriteShipLoadouts(_successor);
        }
    }
}
