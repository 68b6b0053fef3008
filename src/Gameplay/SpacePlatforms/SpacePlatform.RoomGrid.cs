using Gameplay.Atmosphere;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The platform's rooms laid on a grid of one-unit cells in its own x-z plane, and the
    /// atmosphere outside its rooms.
    /// </summary>
    public partial class SpacePlatform
    {
        /// <summary>
        /// The atmosphere of the platform outside its rooms.
        /// </summary>
        public AtmosphereValues Atmosphere;

        private Room[,] _grid;
        private Vector3 _gridOrigin;
        private RoomPoint[,] _points;

        /// <summary>
        /// The room of each cell, by grid x and grid z; null cells lie outside every room. Built
        /// from the rooms under the platform on first use.
        /// </summary>
        public Room[,] Grid
        {
            get
            {
                if (_grid == null)
                {
                    BuildGrid();
                }

                return _grid;
            }
        }

        /// <summary>
        /// Lays the rooms under the platform on the grid again.
        /// </summary>
        public void BuildGrid()
        {
            Room[] rooms = GetComponentsInChildren<Room>();
            if (rooms.Length == 0)
            {
                _grid = null;
                return;
            }

            Vector3 min = Vector3.positiveInfinity;
            Vector3 max = Vector3.negativeInfinity;
            foreach (Room room in rooms)
            {
                Vector3 localMin = transform.InverseTransformPoint(room.Bounds.min);
                Vector3 localMax = transform.InverseTransformPoint(room.Bounds.max);
                min = Vector3.Min(min, Vector3.Min(localMin, localMax));
                max = Vector3.Max(max, Vector3.Max(localMin, localMax));
            }

            _gridOrigin = new Vector3(Mathf.Floor(min.x), 0f, Mathf.Floor(min.z));
            int width = Mathf.Max(1, Mathf.CeilToInt(max.x - _gridOrigin.x) + 1);
            int depth = Mathf.Max(1, Mathf.CeilToInt(max.z - _gridOrigin.z) + 1);
            _grid = new Room[width, depth];
            _points = new RoomPoint[width, depth];

            foreach (Room room in rooms)
            {
                Vector3 a = transform.InverseTransformPoint(room.Bounds.min) - _gridOrigin;
                Vector3 b = transform.InverseTransformPoint(room.Bounds.max) - _gridOrigin;
                int x0 = Mathf.Clamp(Mathf.FloorToInt(Mathf.Min(a.x, b.x)), 0, width - 1);
                int x1 = Mathf.Clamp(Mathf.FloorToInt(Mathf.Max(a.x, b.x)), 0, width - 1);
                int z0 = Mathf.Clamp(Mathf.FloorToInt(Mathf.Min(a.z, b.z)), 0, depth - 1);
                int z1 = Mathf.Clamp(Mathf.FloorToInt(Mathf.Max(a.z, b.z)), 0, depth - 1);
                for (int x = x0; x <= x1; x++)
                {
                    for (int z = z0; z <= z1; z++)
                    {
                        _grid[x, z] = room;
                    }
                }
            }
        }

        /// <summary>
        /// The point of the grid cell a world position lies in, held in the cell's room and placed at
        /// the cell under the platform; null when the position lies off the grid.
        /// </summary>
        public RoomPoint WorldPointToRoomPoint(Vector3 worldPoint)
        {
            Room[,] grid = Grid;
            if (grid == null)
            {
                return null;
            }

            Vector3 local = transform.InverseTransformPoint(worldPoint) - _gridOrigin;
            if (local.x < 0f || local.z < 0f || local.x >= grid.GetLength(0) || local.z >= grid.GetLength(1))
            {
                return null;
            }

            int x = (int)local.x;
            int z = (int)local.z;
            ref RoomPoint point = ref _points[x, z];
            if (point == null)
            {
                point = new GameObject("RoomPoint").AddComponent<RoomPoint>();
                point.transform.SetParent(transform, false);
                point.transform.localPosition = _gridOrigin + new Vector3(x, 0f, z);
                point.X = x;
                point.Y = z;
                point._cachedRoom = grid[x, z];
            }

            return point;
        }
    }
}
