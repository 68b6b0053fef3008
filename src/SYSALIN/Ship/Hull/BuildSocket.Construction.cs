using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    public partial class BuildSocket
    {
        /// <summary>
        /// What the socket takes: a cell module unless it is a wall socket.
        /// </summary>
        public ModuleCellConstraint Constraint = ModuleCellConstraint.Cell;

        /// <summary>
        /// The hull the socket is part of.
        /// </summary>
        public ShipHull ConsolidatedHull => GetComponentInParent<ShipHull>();

        /// <summary>
        /// The grid cells next to the socket's, face to face.
        /// </summary>
        public IEnumerable<Vector3Int> AdjacentPositions
        {
            get
            {
                var hull = ConsolidatedHull;
                if (hull == null)
                    yield break;
                var cell = hull.grid.WorldToCell(transform.position);
                yield return cell + Vector3Int.right;
                yield return cell + Vector3Int.left;
                yield return cell + Vector3Int.up;
                yield return cell + Vector3Int.down;
                yield return cell + new Vector3Int(0, 0, 1);
                yield return cell + new Vector3Int(0, 0, -1);
            }
        }
    }
}
