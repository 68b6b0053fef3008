using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy's sight: the targets it sees now. IsTargetInSight asks all enabled sensors.
/// </summary>
public class EnemySensor : MonoBehaviour
{
    public static readonly List<EnemySensor> ActiveSensors = new List<EnemySensor>();

    public readonly HashSet<Transform> TargetsInSight = new HashSet<Transform>();

    public void OnEnable()
    {
        ActiveSensors.Add(this);
    }

    public void OnDisable()
    {
        ActiveSensors.Remove(this);
    }

    /// <summary>
    /// True when some enabled enemy sensor sees the target.
    /// </summary>
    public static bool IsTargetInSight(Transform target)
    {
        foreach (var sensor in ActiveSensors)
        {
            if (sensor != null && sensor.TargetsInSight.Contains(target))
                return true;
        }
        return false;
    }
}
