using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sector's floor cut into square cells on the horizontal plane; cells taken by something are
/// blocked for spawning.
/// </summary>
public class SectorGrid
{
    public float CellSize = 10f;

    public readonly HashSet<Vector2Int> BlockedCells = new HashSet<Vector2Int>();

    public Vector2Int ToCell(Vector3 position)
    {
        return new Vector2Int(Mathf.FloorToInt(position.x / CellSize), Mathf.FloorToInt(position.z / CellSize));
    }

    /// <summary>
    /// The blocked cell the position falls on; null when its cell is free.
    /// </summary>
    public Vector2Int? GetBlockedCell(Vector3 position)
    {
        var cell = ToCell(position);
        return BlockedCells.Contains(cell) ? cell : (Vector2Int?)null;
    }
}
