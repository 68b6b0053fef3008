using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The players a ship carries, by actor number, and the cell each of them is in.
    /// </summary>
    public class ShipCargoComponent : MonoBehaviour
    {
        public readonly List<int> shipPlayerList = new List<int>();

        /// <summary>
        /// The cell of each player aboard, by actor number; a player not listed is in no cell.
        /// </summary>
        public readonly Dictionary<int, int> playerCells = new Dictionary<int, int>();

        /// <summary>
        /// The players of <paramref name="players"/> who are in the same cell as the player
        /// <paramref name="actorNumber"/>.
        /// </summary>
        public List<int> PartitionByCell(List<int> players, int actorNumber)
        {
            var cell = CellOf(actorNumber);
            var partition = new List<int>();
            foreach (var player in players)
            {
                if (CellOf(player) == cell)
                {
                    partition.Add(player);
                }
            }
            return partition;
        }

        private int CellOf(int actorNumber)
        {
            return playerCells.TryGetValue(actorNumber, out var cell) ? cell : -1;
        }
    }
}
