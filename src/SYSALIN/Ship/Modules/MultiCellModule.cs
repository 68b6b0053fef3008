using System.Collections.Generic;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that takes several sockets: the one it is placed on and neighbours of it.
    /// </summary>
    public class MultiCellModule : CellModule
    {
        /// <summary>
        /// How many sockets the module takes, the one it is placed on included.
        /// </summary>
        public int cellCount = 2;

        /// <summary>
        /// The neighbour sockets the module would take besides the one it is placed on.
        /// </summary>
        public IList<BuildSocket> GetPotentialMultiCellSockets(BuildSocket socket)
        {
            var sockets = new List<BuildSocket>();
            if (socket == null)
                return sockets;
            foreach (var neighbour in socket.BuildSocketNeighbors)
            {
                if (sockets.Count >= cellCount - 1)
                    break;
                if (neighbour != null)
                    sockets.Add(neighbour);
            }
            return sockets;
        }

        /// <summary>
        /// True when there are enough sockets for the module's extra cells.
        /// </summary>
        public bool IsValidMultiCellPlacements(IList<BuildSocket> sockets)
        {
            return sockets != null && sockets.Count >= cellCount - 1;
        }
    }
}
