/*
 * Samples the weightedPosition curve at a uniform random point in 0..1, so the shape of the curve
 * sets the distribution of the returned values.
 */
using SYSALIN.Network;
using UnityEngine;
using SYSALIN.Objects;

public class SyncedRandomYRotation : MonoBehaviour
{
    [SerializeField]
    public AnimationCurve weightedPosition;
    
    [ContextMenu("New synced random position")]
    public float GetRandomRotation()
    {
        return weightedPosition.Evaluate(Random.value);
    }
}
