/*
 * Follow target whose lifetime, used to schedule its destruction, is a fixed inspector value.
 */
using UnityEngine;

public class TransformFollowTarget : AbstractFollowTarget
{
    [SerializeField]
    public float lifeTime;

    public override float GetLifeTime()
    {
        return lifeTime;
    }

    public override void SetSimulationTarget(Transform simulationTarget)
    {
        FollowTarget = simulationTarget;
    }
}
