using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The ship's build grid as interactions see it: which cell each cell collider stands for.
    /// </summary>
    public static partial class Grid
    {
        public class CellLookup
        {
            public readonly Dictionary<Collider, Vector3Int> worldPosToCellCoords = new Dictionary<Collider, Vector3Int>();

            public void Register(Collider collider, Vector3Int cell)
            {
                worldPosToCellCoords[collider] = cell;
            }

            public void Unregister(Collider collider)
            {
                worldPosToCellCoords.Remove(collider);
            }
        }

        public static readonly CellLookup Cells = new CellLookup();
    }
}
