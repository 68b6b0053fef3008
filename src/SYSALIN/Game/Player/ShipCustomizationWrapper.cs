using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player's record of the ships it owns.
    /// </summary>
    [Serializable]
    public class ShipCustomizationWrapper
    {
        public readonly List<GUIDUnion> OwnedShips = new List<GUIDUnion>();
    }
}
