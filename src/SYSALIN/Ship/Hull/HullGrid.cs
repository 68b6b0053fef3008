using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The cell grid of a hull: cells of cellSize, counted from the grid's own position.
    /// </summary>
    public class HullGrid : MonoBehaviour
    {
        public Vector3 cellSize = Vector3.one * BuildSocket.BUILDSOCKET_UNIT_SIZE;

        /// <summary>
        /// The cell holding the world position.
        /// </summary>
        public Vector3Int WorldToCell(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3Int(
                Mathf.RoundToInt(local.x / cellSize.x),
                Mathf.RoundToInt(local.y / cellSize.y),
                Mathf.RoundToInt(local.z / cellSize.z));
        }

        /// <summary>
        /// The world position of the cell.
        /// </summary>
        public Vector3 CellToWorld(Vector3Int cell)
        {
            return transform.TransformPoint(new Vector3(cell.x * cellSize.x, cell.y * cellSize.y, cell.z * cellSize.z));
        }
    }
}
