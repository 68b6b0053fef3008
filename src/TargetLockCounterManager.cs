using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How many of a ship's turrets are locked on to each target.
/// </summary>
public class TargetLockCounterManager : MonoBehaviour
{
    public readonly Dictionary<GameObject, int> TargetCounter = new Dictionary<GameObject, int>();

    public void AddLock(GameObject target)
    {
        TargetCounter.TryGetValue(target, out int count);
        TargetCounter[target] = count + 1;
    }

    /// <summary>
    /// Takes one lock off the target; the entry goes with the last lock.
    /// </summary>
    public void RemoveLock(GameObject target)
    {
        if (!TargetCounter.TryGetValue(target, out int count))
        {
            return;
        }

        if (count <= 1)
        {
            TargetCounter.Remove(target);
        }
        else
        {
            TargetCounter[target] = count - 1;
        }
    }
}
