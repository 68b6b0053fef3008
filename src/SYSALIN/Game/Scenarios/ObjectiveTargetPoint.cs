using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A cell of a lattice that an objective points at.
    /// </summary>
    public class ObjectiveTargetPoint : MonoBehaviour
    {
        /// <summary>
        /// The cell's position in its lattice.
        /// </summary>
        public Vector3Int CellPosition;

        /// <summary>
        /// The lattice the cell belongs to.
        /// </summary>
        public Transform Lattice;
    }
}
