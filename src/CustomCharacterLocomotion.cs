/*
 * Extends the character locomotion so that, once a SimulatedCharacter is assigned, the physics
 * scene, rigidbody, transform, up direction, velocity, colliders, motion updates, fixed additive
 * forces and position application come from that object instead of the base class. It also tracks
 * a zoned and a grounded space platform, and raises OnGravityZoneChanged and OnChangeIsInSpace
 * when those states flip. Flags let callers suppress movement input (DisableMovement) or external
 * forces (IgnoreForceAppliers). UpdateCharacter and ApplyPosition do not call their base versions,
 * so without a SimulatedCharacter they do no movement work.
 */
using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using Opsive.Shared.Game;
using Opsive.Shared.StateSystem;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Camera.Controllers;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.FirstPersonController.Character.Abilities;
using Opsive.UltimateCharacterController.FirstPersonController.Character.MovementTypes;
using Opsive.UltimateCharacterController.FirstPersonController.Camera;
using Opsive.UltimateCharacterController.FirstPersonController.Camera.ViewTypes;
using Opsive.UltimateCharacterController.Objects.ItemAbilities;
using UnityEngine;

public partial class CustomCharacterLocomotion : Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion, ISimulatedCollisionListener
{
    public const float MINIMUM_FORCE_MAGNITUDE = 0.01f;
    /// <summary>
    /// Platform whose zone the character is in, set through SetZonedSpacePlatform; it is separate
    /// from the grounded platform that the SpacePlatform property returns.
    /// </summary>
    public SpacePlatform zonedSpacePlatform;
    public SpacePlatform groundedSpacePlatform;
    public SpacePlatform previousZonedSpacePlatform;
    /// <summary>
    /// Written in UpdateGroundState from the grounded platform whenever the ground state changes
    /// while one is set; GetPreviousPlatformEjectionVelocity reads its velocity.
    /// </summary>
    public SpacePlatform previousGroundedSpacePlatform;
    public Vector3 LocalStartPosition;
    public Quaternion LocalStartRotation;

    public CharacterAtmosphericDataTracker atmosphereTracker;
    [SerializeField] public bool disableMovement = false;
    public bool atmosphereRoomTrackingEnabled = false;
    public bool atmosphereDataTrackingEnabled = false;
    public bool isInGravityZone = false;
    public bool _ignoreforceAppliers = false;
    public bool disableNetworkInterpolation = false;
    public bool avoidInteractRaycastInCurrentSpot = false;
    public bool allowImpactDamage = true;
    public bool _ignoreCollisions = false;

    public CharacterAtmosphericDataTracker AtmosphereTracker => atmosphereTracker;

    public System.Action<Gameplay.SpacePlatforms.SpacePlatform> OnPlatformSet;
    public System.Action<bool> OnChangeIsInSpace;

    /// <summary>
    /// Returns the grounded platform, not the zoned one; ZonedSpacePlatform gives the zone.
    /// </summary>
    public SpacePlatform SpacePlatform
    {
        get
        {
            return groundedSpacePlatform;
        }
    }
    public SpacePlatform ZonedSpacePlatform
    {
        get
        {
            return zonedSpacePlatform;
        }
    }
    public SpacePlatform PreviousSpacePlatform
    {
        get
        {
            return previousGroundedSpacePlatform;
        }
    }

    public bool AvoidInteractRaycastInCurrentSpot
    {
        get
        {
            return avoidInteractRaycastInCurrentSpot;
        }
        set
        {
            avoidInteractRaycastInCurrentSpot = value;
        }
    }
    public bool IgnoreForceAppliers
    {
        get
        {
            return _ignoreforceAppliers;
        }
        set
        {
            _ignoreforceAppliers = value;
        }
    }
    public bool DisableNetworkInterpolation
    {
        get
        {
            return disableNetworkInterpolation;
        }
        set
        {
            disableNetworkInterpolation = value;
        }
    }
    public bool AllowImpactDamage
    {
        get
        {
            return allowImpactDamage;
        }
        set
        {
            allowImpactDamage = value;
        }
    }

    public bool IgnoreCollisions
    {
        get
        {
            return _ignoreCollisions;
        }
        set
        {
            _ignoreCollisions = value;
        }
    }




    public bool DisableMovement { get => disableMovement; set
        {
            disableMovement = value;
        } }
    public bool IsLookingOutsideShip
    {
        get {
            return isLookingOutsideShip;
        }
        set
        {
            isLookingOutsideShip = value;
        }
    }

    public bool AtmosphereRoomTrackingEnabled
    {
        get => atmosphereRoomTrackingEnabled;
        set
        {
            atmosphereRoomTrackingEnabled = value;
        }
    }

    public bool AtmosphereDataTrackingEnabled
    {
        get => atmosphereDataTrackingEnabled;
        set
        {
            atmosphereDataTrackingEnabled = value;
        }
    }

    public bool isLocal = false;
    public bool isLocalSet = false;
    public bool IsLocal
    {
        get => isLocal;
    }

    /// <summary>
    /// When non-null, the physics overrides below read from and write to this object; when null
    /// they fall back to the base locomotion.
    /// </summary>
    public Gameplay.SpacePlatforms.ISimulatedCharacter SimulatedCharacter;

    // =======================================================
    // NORMAL CHARACTER LOCOMOTION
    // =======================================================
    public override UnityEngine.GameObject[] ColliderGameObjects => m_ColliderGameObjects;

    public override bool UseCustomPhysicsScene => base.UseCustomPhysicsScene;

    public override UnityEngine.PhysicsScene CollisionPhysicsScene => SimulatedCharacter != null? SimulatedCharacter.CollisionPhysicsScene : base.CollisionPhysicsScene;

    public override Rigidbody Rigidbody => SimulatedCharacter != null ? SimulatedCharacter.Rigidbody : base.Rigidbody;

    public override Transform Transform => SimulatedCharacter != null ? SimulatedCharacter.PhysicsTransform : base.Transform;

    /// <summary>
    /// The setter writes to the simulated character when one is present, so the base up direction
    /// is left unchanged in that case.
    /// </summary>
    public override Vector3 Up
    {
        get
        {
            if(SimulatedCharacter != null)
            {
                return SimulatedCharacter.Up;
            }
            else
            {
                return base.Up;
            }
        }

        set
        {
            if(SimulatedCharacter != null)
            {
                SimulatedCharacter.Up = value;
            }
            else
            {
                base.Up = value;
            }
           
        }
    }

    public override bool RunCoreSimulation => SimulatedCharacter != null ?SimulatedCharacter.RunCoreSimulation : base.RunCoreSimulation;

    public override Vector3 WorldSpaceVelocity => SimulatedCharacter != null ? SimulatedCharacter.WorldSpaceVelocity : base.WorldSpaceVelocity;

    public override Collider[] ActiveColliders => SimulatedCharacter != null? SimulatedCharacter.ActiveColliders : base.ActiveColliders;

    public CustomCharacterLocomotion.CharacterMovementData _defaultCharacterMovementData;


    public override void Awake()
    {
        base.Awake();

        gravitySubscribed = true;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Start()
    {
        base.Start();
    }

    public System.Action<bool> OnGravityZoneChanged;

    public int atmosphereUpdateCounter = 0;
    public int ATMOSPHERE_UPDATE_INTERVAL = 2;

    public void Update()
    {
    }

    public override void OnEnableInternal()
    {
        base.OnEnableInternal();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public List<RaycastHit> frameCollisions;

    public bool gravitySubscribed = false;

    public bool isLookingOutsideShip = false;

    /// <summary>
    /// Appends each hit in arrival order; the list is created on first use, so frameCollisions
    /// stays null until a collision is registered.
    /// </summary>
    public void RegisterCollision(RaycastHit hitInfo)
    {
        if(frameCollisions == null)
        {
            frameCollisions = new List<RaycastHit>();
        }
        frameCollisions.Add(hitInfo);
    }


    /// <summary>
    /// Runs simulated motion only on passes where updateCounter is zero and never calls the base
    /// update, so all character motion in this step comes from SimulatedCharacter.
    /// </summary>
    public override void UpdateCharacter()
    {
        if(updateCounter == 0)
        {
            if(SimulatedCharacter != null)
            {
                SimulatedCharacter.UpdateMotion();
            }
        }
    }
    /// <summary>
    /// Processes the simulated character's fixed additive forces first, then records the framerate
    /// delta time as the processed delta; the delta is recorded even without a SimulatedCharacter.
    /// </summary>
    public override void PreMove()
    {
        if(SimulatedCharacter != null)
        {
            SimulatedCharacter.ProcessFixedAdditiveForces();
        }
        
        processedCharacterDeltaTime = TimeUtility.FramerateDeltaTime;
    }

    /// <summary>
    /// Position is applied only by the simulated character; with none assigned this call does
    /// nothing.
    /// </summary>
    public override void ApplyPosition()
    {
        if (SimulatedCharacter != null)
        {
            SimulatedCharacter.ApplyPosition();
        }
    }

    public void CharacterCollide(RaycastHit hitInfo)
    {
        onCharacterCollide(hitInfo);
    }

    public event Action<Vector3, Vector3, Vector3, Vector3, Collider> OnImpact = delegate { };

    public override bool SetMovingPlatform(Transform platform, bool platformOverride = true)
    {
        return base.SetMovingPlatform(platform, platformOverride);
    }

    /// <summary>
    /// The event fires only for a non-null platform that differs from the current one and whose
    /// useGravity differs from the current zone's; having no current zone counts as no gravity.
    /// Example: with the current zone null and a new platform that has gravity on, false differs
    /// from true, so OnGravityZoneChanged(true) fires. Passing null clears the zone without raising
    /// an event.
    /// </summary>
    public void SetZonedSpacePlatform(SpacePlatform platform)
    {
        if (platform != null && platform != zonedSpacePlatform) {
            bool wasInGravityZone = zonedSpacePlatform != null && zonedSpacePlatform.useGravity;
            if(wasInGravityZone != platform.useGravity)
            {
                OnGravityZoneChanged?.Invoke(platform.useGravity);

            }
        }

        zonedSpacePlatform = platform;
    }

    /// <summary>
    /// The previous-platform field takes the current grounded platform only when the base reports a
    /// state change and a grounded platform is set.
    /// </summary>
    public override bool UpdateGroundState(bool grounded, bool sendEvents)
    {
        var set = base.UpdateGroundState(grounded, sendEvents);

        if (set)
        {
            if (groundedSpacePlatform != null)
            {
                previousGroundedSpacePlatform = SpacePlatform;
            }

        }


        return set;
    }

    /// <summary>
    /// Compares against the prior IsInSpace value, so OnChangeIsInSpace fires only on an actual
    /// change and never on a repeated value.
    /// </summary>
    public void SetIsInSpace(bool isOn)
    {
        var set = IsInSpace;
        IsInSpace = isOn;

        if(set != isOn)
        {
            OnChangeIsInSpace?.Invoke(isOn);
        }
    }

    public void ChangeGravityZoneGravity(bool isOn)
    {

        base.ChangeGravityZoneGravity(isOn);
    }

    /// <summary>
    /// While IgnoreForceAppliers is set, every added force is dropped before it reaches the base.
    /// </summary>
    public override void AddForce(Vector3 force, int frames = 1, bool scaleByMass = true)
    {
        if (_ignoreforceAppliers)
        {
            return;
        }
        base.AddForce(force, frames, scaleByMass);
    }

    public void ApplyEjectionVelocity()
    {
        
    }

    /// <summary>
    /// Returns zero when no previous grounded platform is recorded.
    /// </summary>
    public Vector3 GetPreviousPlatformEjectionVelocity()
    {
        if(this.previousGroundedSpacePlatform != null)
        {
           return previousGroundedSpacePlatform.Velocity;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// With movement disabled, the horizontal and forward input become zero but the yaw delta still
    /// passes through, so the character can still turn in place.
    /// </summary>
    public override void Move(float horizontalMovement, float forwardMovement, float deltaYawRotation)
    {
        if (this.DisableMovement)
        {
            base.Move(0f, 0f, deltaYawRotation);
        }
        else
        {
            base.Move(horizontalMovement, forwardMovement, deltaYawRotation);
        }
    }

    /// <summary>
    /// Matches the exact runtime type, so a subclass of abilityType is not found; returns the first
    /// match in Abilities order, or null.
    /// </summary>
    public Opsive.UltimateCharacterController.Character.Abilities.Ability GetAbility(Type abilityType)
    {
        for (int i = 0; i < Abilities.Length; i++)
        {
            if (Abilities[i].GetType() != abilityType)
            {
                continue;
            }

            return Abilities[i];
        }

        return null;
    }

    public void PlayerShipDestroyed()
    {
    }

    /// <summary>
    /// An activator is ignored only when both it and AllowedActivator are set and their instance
    /// IDs differ; a null activator, or no allowed activator, passes. Each slot flagged in
    /// AbilityStarts, up to MAX_ABILITY_COUNT, is then started or stopped with the same trailing
    /// true and false arguments.
    /// </summary>
    public void OnActivateAbilities(IAbilityActivator activator, bool activate)
    {
        if (activator != null && this.AllowedActivator != null && activator.InstanceID != this.AllowedActivator.InstanceID)
        {
            return;
        }
        for (int j = 0; j < UltimateCharacterLocomotion.MAX_ABILITY_COUNT; j++)
        {
            if (AbilityStarts[j])
            {
                if (activate)
                {
                    TryStartAbility(Abilities[j], AbilityStartActivators[j], true, false);
                }
                else
                {
                    TryStopAbility(Abilities[j], true, false);
                }
            }
        }
    }

    /// <summary>
    /// Rotation goes through Rigidbody, which resolves to the simulated rigidbody when one is
    /// assigned; with no rigidbody nothing happens.
    /// </summary>
    public override void SetRotation(Quaternion rotation)
    {
        if(Rigidbody != null)
        {
            Rigidbody.MoveRotation(rotation);
        }
    }

    /// <summary>
    /// PrevPosition is set to the same value as the rigidbody position, so the previous and current
    /// positions agree after the jump.
    /// </summary>
    public override void SetPosition(Vector3 position)
    {
        PrevPosition = position;
        Rigidbody.position = position;
    }

    /// <summary>
    /// Forwards to the simulated character only; without one the call does nothing.
    /// </summary>
    public void SetLocalPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        if(SimulatedCharacter != null)
        {
            SimulatedCharacter.SetLocalPositionAndRotation(position, rotation);
        }
    }

    public override void SetPositionAndRotation(Vector3 position, Quaternion rotation, bool snapAnimator, bool stopAllAbilities, bool sendOverNetwork)
    {
        base.SetPositionAndRotation(position, rotation, snapAnimator, stopAllAbilities, sendOverNetwork);
    }

    public void OnSimulatedCollisionEnter(Collision collision)
    {

    }
    public void OnSimulatedTriggerEnter(Collider collider)
    {

    }

    /// <summary>
    /// Motor acceleration and damping pairs for grounded and airborne movement.
    /// </summary>
    public struct CharacterMovementData
    {
        public Vector3 MotorAcceleration;
        public float MotorDamping;
        public Vector3 MotorAirborneAcceleration;
        public float MotorAirborneDamping;
    }
}
