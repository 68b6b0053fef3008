using System;
using UnityEngine;

/// <summary>
/// The flight state of a simulated projectile: where it was shot from, how fast it goes, how far
/// it may go, and what it hit.
/// </summary>
public abstract partial class SimulatedProjectile
{
    /// <summary>Time the projectile was shot (set by SetBehavior).</summary>
    [NonSerialized] public float initialTime;
    [NonSerialized] public float distanceTravelled;
    [NonSerialized] public Vector3 currentVelocity;

    /// <summary>How far the projectile may fly; SetBehaviorForDuration sets it.</summary>
    [NonSerialized] public float trajectoryDistance;

    /// <summary>When true, ApplyForces adds gravity to the velocity each tick.</summary>
    public bool applyForces;
    public Vector3 gravity = Physics.gravity;

    public float collisionRadius = 0.1f;
    [NonSerialized] public RaycastHit[] collisionResults = new RaycastHit[16];

    [NonSerialized] public Transform impactedTargetTransform;

    /// <summary>Render time at which playback of the flight ends (the impact time).</summary>
    [NonSerialized] public float endPlaybackTime;

    /// <summary>Time used to play the flight back.</summary>
    public float RenderTime => Time.time;

    /// <summary>Velocity is multiplied each tick by this increment, up to gravityVelocityMultiplierMax.</summary>
    public float multMaxIncrement = 1f;
    public float gravityVelocityMultiplierMax = 1f;
    [NonSerialized] public float velocityMultiplier = 1f;

    /// <summary>The view that syncs the projectile.</summary>
    [NonSerialized] public CGPhotonView v;
    public CGPhotonView PhotonView => v;

    /// <summary>Cancelled when the projectile is destroyed.</summary>
    [NonSerialized] public AsyncTokenSource OnDestroyToken;

    /// <summary>The class-ability manager of the player that shot the projectile.</summary>
    [NonSerialized] public ClassAbilityManager controller;

    /// <summary>
    /// Starts a flight from <paramref name="origin"/> along <paramref name="rotation"/> at
    /// <paramref name="speed"/>; <paramref name="maxImpulse"/> caps the velocity multiplier and
    /// <paramref name="inheritedVelocity"/> is added to the start velocity.
    /// </summary>
    public virtual void SetBehavior(Vector3 origin, Quaternion rotation, float speed, float maxImpulse, Vector3 inheritedVelocity)
    {
        Speed = speed;
        initialTime = Time.time;
        distanceTravelled = 0f;
        velocityMultiplier = 1f;
        if (maxImpulse > 0f)
        {
            gravityVelocityMultiplierMax = maxImpulse;
        }
        currentVelocity = rotation * Vector3.forward * speed + inheritedVelocity;
    }

    /// <summary>Sets how far the projectile flies; Range follows it.</summary>
    public virtual void SetBehaviorForDuration(float distance)
    {
        trajectoryDistance = distance;
        Range = distance;
    }

    /// <summary>Raises the velocity by multMaxIncrement per tick until gravityVelocityMultiplierMax.</summary>
    public void MultiplyVelocityCurveTick(float timeOffset)
    {
        if (velocityMultiplier >= gravityVelocityMultiplierMax)
        {
            return;
        }
        float next = Mathf.Min(velocityMultiplier * multMaxIncrement, gravityVelocityMultiplierMax);
        if (velocityMultiplier > 0f)
        {
            currentVelocity *= next / velocityMultiplier;
        }
        velocityMultiplier = next;
    }

    /// <summary>Adds gravity over one fixed step (plus the time offset).</summary>
    public void ApplyForces(float timeOffset)
    {
        currentVelocity += gravity * (Time.fixedDeltaTime + timeOffset);
    }
}
