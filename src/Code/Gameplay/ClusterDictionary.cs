using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

namespace Code.Gameplay
{
    /// <summary>
    /// Objects kept in the cells of an even grid: a position falls in the cell of its coordinates
    /// divided by the cell size, and each cell holds at most one object.
    /// </summary>
    [Serializable]
    public class ClusterDictionary<T>
    {
        public float cellSize = 1f;

        public readonly Dictionary<int3, T> cells = new Dictionary<int3, T>();

        public T this[int3 coord]
        {
            get => cells[coord];
            set => cells[coord] = value;
        }

        public bool TryAdd(int3 coord, T value)
        {
            if (cells.ContainsKey(coord))
                return false;
            cells.Add(coord, value);
            return true;
        }

        public int3 PositionToCoord(Vector3 position)
        {
            float size = cellSize > 0f ? cellSize : 1f;
            return new int3(Mathf.FloorToInt(position.x / size), Mathf.FloorToInt(position.y / size), Mathf.FloorToInt(position.z / size));
        }
    }
}
