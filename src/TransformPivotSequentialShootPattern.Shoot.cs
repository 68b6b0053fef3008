/*
 * Fires one projectile per volley, taking the shoot points in round-robin order. currentShootIndex
 * carries the turn from one call to the next.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class TransformPivotSequentialShootPattern
{
    /// <summary>
    /// One shot a volley, from the next shoot point in turn, towards the target.
    /// </summary>
    public override List<(Vector3, Vector3)> GetShootDirections(Vector3 spawnPosition, Vector3 targetDirection)
    {
        var result = new List<(Vector3, Vector3)>();
        if (ShootPoints == null || ShootPoints.Count == 0)
        {
            return result;
        }
        // Resets the turn if the list has shrunk since the last call.
        if (currentShootIndex >= ShootPoints.Count)
        {
            currentShootIndex = 0;
        }
        var point = ShootPoints[currentShootIndex];
        // A missing or destroyed point falls back to the spawn position but still uses up its
        // turn.
        result.Add((point != null ? point.position : spawnPosition, targetDirection));
        // With three points the index goes 0, 1, 2, 0.
        currentShootIndex = (currentShootIndex + 1) % ShootPoints.Count;
        return result;
    }

    public override int TotalProjectilesToShoot() => ShootPoints == null || ShootPoints.Count == 0 ? 0 : 1;
}
