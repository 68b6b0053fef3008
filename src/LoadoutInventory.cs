using System;
using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The ship loadouts a player has.
    /// </summary>
    public class LoadoutInventory
    {
        public readonly List<ShipLoadoutDataDef> Loadouts = new List<ShipLoadoutDataDef>();

        /// <summary>
        /// Hands a copy of the loadouts to onSuccess, so the receiver may sort it.
        /// </summary>
        public void GetAllLoadouts(Action<List<ShipLoadoutDataDef>> onSuccess, Action<string> onFail)
        {
            onSuccess?.Invoke(new List<ShipLoadoutDataDef>(Loadouts));
        }
    }
}
