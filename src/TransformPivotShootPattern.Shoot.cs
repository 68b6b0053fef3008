using System.Collections.Generic;
using UnityEngine;

public partial class TransformPivotShootPattern
{
    /// <summary>
    /// One shot from every shoot point, along the point's forward or towards the target, turned by
    /// a random angle within SpreadAngle.
    /// </summary>
    public override List<(Vector3, Vector3)> GetShootDirections(Vector3 spawnPosition, Vector3 targetDirection)
    {
        var result = new List<(Vector3, Vector3)>();
        if (ShootPoints == null)
        {
            return result;
        }
        foreach (var point in ShootPoints)
        {
            if (point == null)
            {
                continue;
            }
            var direction = ShootForwards ? point.forward : targetDirection;
            if (SpreadAngle > 0f)
            {
                var half = SpreadAngle * 0.5f;
                direction = Quaternion.Euler(Random.Range(-half, half), Random.Range(-half, half), 0f) * direction;
            }
            result.Add((point.position, direction));
        }
        return result;
    }

    public override int TotalProjectilesToShoot() => ShootPoints?.Count ?? 0;
}
