using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// What a ship was made as: its type and name, the base names it also answers to, and whether
    /// it is a player's.
    /// </summary>
    public class CsShipData
    {
        /// <summary>
        /// The ship's type and name.
        /// </summary>
        public class ShipInfo
        {
            public CsShipType ShipType;
            public CsShipName ShipName;
        }

        public readonly ShipInfo Ship = new ShipInfo();

        public readonly List<CsShipName> BaseNames = new List<CsShipName>();

        public bool IsPlayer;
    }
}
