using System.Collections.Generic;
using Gameplay.CompositeWeapons;
using SYSALIN.Space;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Analytics events this client records about the crew's ship, kept on this machine.
    /// </summary>
    public static class ClientAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        /// <summary>
        /// Records a weapon mod installed on, or removed from, <paramref name="ship"/>.
        /// </summary>
        public static void TrackWeaponModded(PlayerControlledShip ship, CarryableMod mod, bool wasInstalled)
        {
            var shipName = ship != null ? ship.name : "no ship";
            Events.Add($"weapon_modded ship={shipName} mod={mod} installed={wasInstalled}");
        }
    }
}
