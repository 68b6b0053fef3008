using System.Collections.Generic;
using UnityEngine;

public partial class ListOfPositionsAndDirectionsToTargetShootPattern
{
    /// <summary>
    /// One shot for each listed entry: its position and direction are given in the frame that
    /// looks from the spawn position toward the target, and are turned into world space.
    /// </summary>
    public override List<(Vector3, Vector3)> GetShootDirections(Vector3 spawnPosition, Vector3 targetDirection)
    {
        var result = new List<(Vector3, Vector3)>();
        if (positionsAndDirections == null)
        {
            return result;
        }
        var toTarget = targetDirection.sqrMagnitude > 0f
            ? Quaternion.LookRotation(targetDirection.normalized)
            : Quaternion.identity;
        foreach (var entry in positionsAndDirections)
        {
            var direction = entry.Direction.sqrMagnitude > 0f ? entry.Direction.normalized : Vector3.forward;
            result.Add((spawnPosition + toTarget * entry.Position, toTarget * direction));
        }
        return result;
    }

    public override int TotalProjectilesToShoot() => positionsAndDirections?.Count ?? 0;
}
