/*
 * Base class for projectiles that act as an ISimulatedBody. Position and rotation properties read
 * and write the transform. Velocity and forces go through the Rigidbody found in Awake, so
 * subclasses that override Awake must call the base version. The simulation properties only wrap
 * fields set from outside, and each subclass supplies ShootTick.
 */
using System;
using Gameplay.SpacePlatforms;
using UnityEngine;

public abstract partial class SimulatedProjectile : MonoBehaviour, ISimulatedBody
{
    public float Speed = 0;
    public float Range = 0f;

    /// <summary>
    /// Assigned in Awake. Velocity, AngularVelocity, AddForce, MainRigidbody and Rigidbody all use
    /// it, while simulationRigidbody is only stored.
    /// </summary>
    public Rigidbody rigidBody;
    public Rigidbody simulationRigidbody;
    public ISimulatedCollisionListener[] collisionListeners;
    public bool isBeingSimulated;
    public MovingSpacePlatform simulationPlatform;
    public PhysicsScene simulationScene;

    public abstract void ShootTick(float timeOffset);

    /// <summary>
    /// Example: Range 100 and Speed 50 give 2 seconds. This is float division, so a zero Speed
    /// gives infinity, or NaN when Range is also zero, rather than an exception.
    /// </summary>
    public float Lifetime => Range / Speed;

    public virtual void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    public ISimulatedCollisionListener[] CollisionListeners
    {
        get => collisionListeners;
        set => collisionListeners = value;
    }

    public bool IsBeingSimulated
    {
        get => isBeingSimulated;
        set => isBeingSimulated = value;
    }

    public MovingSpacePlatform SimulationPlatform
    {
        get => simulationPlatform;
        set => simulationPlatform = value;
    }

    public PhysicsScene SimulationScene
    {
        get => simulationScene;
        set => simulationScene = value;
    }

    public Rigidbody SimulationRigidbody {
        get => simulationRigidbody;
        set => simulationRigidbody = value;
    }

    public Rigidbody MainRigidbody => rigidBody;

    public Vector3 LocalPosition
    {
        get => transform.localPosition;
        set => transform.localPosition = value;
    }

    public Quaternion LocalRotation
    {
        get => transform.localRotation;
        set => transform.localRotation = value;
    }

    public Vector3 Position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public Quaternion Rotation
    {
        get => transform.rotation;
        set => transform.rotation = value;
    }

    public Rigidbody Rigidbody => rigidBody;

    public Vector3 Velocity
    {
        get => rigidBody.velocity;
        set => rigidBody.velocity = value;
    }

    public Vector3 AngularVelocity
    {
        get => rigidBody.angularVelocity;
        set => rigidBody.angularVelocity = value;
    }

    /// <summary>
    /// Uses ForceMode.Force, which is applied continuously and scaled by mass.
    /// </summary>
    public void AddForce(Vector3 force)
    {
        AddForce(force, ForceMode.Force);
    }

    public void AddForce(Vector3 force, ForceMode mode)
    {
        rigidBody.AddForce(force, mode);
    }
}
