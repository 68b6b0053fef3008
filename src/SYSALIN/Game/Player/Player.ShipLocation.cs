using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The ship location the player is at, or null.
        /// </summary>
        public ShipLocation Location { get; private set; }

        public bool IsOnLocation => Location != null;

        /// <summary>
        /// The object that shows the player in the world.
        /// </summary>
        public GameObject VisibleRoot => gameObject;

        public void EnterLocation(ShipLocation location)
        {
            Location = location;
        }

        /// <summary>
        /// Leaves the location, if it is the one the player is at.
        /// </summary>
        public void LeaveLocation(ShipLocation location)
        {
            if (Location == location)
            {
                Location = null;
            }
        }
    }
}
