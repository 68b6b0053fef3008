/*
 * A sphere of play, given by center and radius, with velocity limits and acceleration factors.
 */
using UnityEngine;

public partial class PlayableArea
{
    public Vector3 Center;
    public float Radius;
    public float MaxVelocity;
    public float TargetVelocityPerUnit;
    public float AccelerationPerMissingVelocity;
}
