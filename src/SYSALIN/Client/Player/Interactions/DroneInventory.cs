using System.Collections.Generic;
using SYSALIN.Ship.Object;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// What the player's drone carries for building.
    /// </summary>
    public class DroneInventory
    {
        public readonly List<BuildBox> Items = new List<BuildBox>();
    }
}
