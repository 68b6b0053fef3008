using System.Collections.Generic;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A set of fixed carryable sockets gathered once from a ship or a controller.
    /// </summary>
    public class CarryablesSocketShelf
    {
        public List<CarryablesSocket> CachedFixedSockets = new List<CarryablesSocket>();
    }
}
