using System.Collections.Generic;
using SYSALIN.Profile;

namespace SYSALIN.Cloud
{
    /// <summary>
    /// Layer in the loadout chain; Loadouts is never set and both changes do nothing.
    /// </summary>
    public class CloudShipLoadoutSync : ChainOfResponsibility<IShipLoadoutController>, IShipLoadoutController
    {
        public IReadOnlyList<IShipLoadoutProfile> Loadouts { get; }

        public void CreateNewLoadout(ShipLoadoutProfile loadoutProfile)
        {
        }

        public void RemoveLoadout(string name)
        {
        }
    }
}
