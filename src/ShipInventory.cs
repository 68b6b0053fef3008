using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The ships a player owns and the one they have chosen to fly.
    /// </summary>
    public partial class ShipInventory
    {
        /// <summary>
        /// The ship the player flies.
        /// </summary>
        public GUIDUnion CurrentShip;

        public readonly List<OwnedShip> Ships = new List<OwnedShip>();

        /// <summary>
        /// Hands the owned ship that is the current one to onSuccess, or calls onFail when the
        /// player owns no ship by that id.
        /// </summary>
        public void GetCurrentShip(Action<OwnedShip> onSuccess, Action onFail)
        {
            var ship = Ships.Find(s => s.Guid == CurrentShip);
            if (ship != null)
            {
                onSuccess?.Invoke(ship);
            }
            else
            {
                onFail?.Invoke();
            }
        }

        /// <summary>
        /// One ship the player owns.
        /// </summary>
        public partial class OwnedShip
        {
            public GUIDUnion Guid;
            public readonly OwnedShipContext Context = new OwnedShipContext();
        }

        /// <summary>
        /// What the player has set up on an owned ship: the loadout chosen for each loadout id.
        /// </summary>
        public class OwnedShipContext
        {
            public readonly ShipLoadoutTable ShipLoadout = new ShipLoadoutTable();
        }
    }
}
