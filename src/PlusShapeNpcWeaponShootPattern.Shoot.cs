/*
 * Computes spawn positions and flight directions for an NPC weapon that fires in a plus shape
 * around its aim. A local up/right frame is derived from the aim, and each enabled arm of
 * ActiveDirections adds ProjectilesPerDirection shots. TotalProjectilesToShoot counts the same
 * arms, so it matches the length of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class PlusShapeNpcWeaponShootPattern
{
    /// <summary>
    /// Arms of a plus around the aim: each active direction gets ProjectilesPerDirection shots,
    /// each one DistanceBetweenShots further out and AngleBetweenShots further turned that way.
    /// </summary>
    public override List<(Vector3, Vector3)> GetShootDirections(Vector3 spawnPosition, Vector3 targetDirection)
    {
        var result = new List<(Vector3, Vector3)>();
        // A zero aim vector falls back to world forward, so normalising never divides by zero.
        var forward = targetDirection.sqrMagnitude > 0f ? targetDirection.normalized : Vector3.forward;
        var up = Vector3.ProjectOnPlane(Vector3.up, forward);
        // When aiming straight up or down, world up projects to almost nothing, so world forward
        // is used to build the frame instead.
        if (up.sqrMagnitude < 0.0001f)
        {
            up = Vector3.ProjectOnPlane(Vector3.forward, forward);
        }
        up.Normalize();
        var right = Vector3.Cross(up, forward);
        var origin = overrideOffsetToTarget ? spawnPosition + OffsetToTarget : spawnPosition;

        foreach (var (flag, arm) in new[] { (Directions.Up, up), (Directions.Down, -up), (Directions.Left, -right), (Directions.Right, right) })
        {
            if ((ActiveDirections & flag) == 0)
            {
                continue;
            }
            // The axis is perpendicular to both the aim and the arm, so each turn keeps the shot
            // in the plane of that arm.
            var axis = Vector3.Cross(forward, arm);
            // Counting from 1 puts even the first shot one step out: with DistanceBetweenShots 2
            // and three shots, the offsets are 2, 4 and 6 along the arm.
            for (int i = 1; i <= ProjectilesPerDirection; i++)
            {
                var position = origin + arm * (DistanceBetweenShots * i);
                var direction = Quaternion.AngleAxis(AngleBetweenShots * i, axis) * forward;
                result.Add((position, direction));
            }
        }
        return result;
    }

    public override int TotalProjectilesToShoot()
    {
        int arms = 0;
        foreach (var direction in new[] { Directions.Up, Directions.Down, Directions.Left, Directions.Right })
        {
            if ((ActiveDirections & direction) != 0)
            {
                arms++;
            }
        }
        return arms * ProjectilesPerDirection;
    }
}
