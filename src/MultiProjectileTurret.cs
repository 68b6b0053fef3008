/*
 * MultiProjectileTurret component is responsible for handling the firing of projectiles by a multi-projectile turret.
 * It extends the base Turret class and overrides methods to implement the turret's individual behaviors such as firing and idle tracking.
 * The class also serializes various parameters to allow for customization via the Unity editor.
 */

using System;
using System.Collections;
using System.Collections.Generic;
using ResourceAssets;

using UnityEngine;
using UnityEngine.Serialization;

using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Space.Projectiles;

public class MultiProjectileTurret : Turret
{
    [SerializeField] public TurretParticleVFX laserVFX;

    // Reference to the projectile object
    [NpcProjectileRef]
    public MonoBehaviourRef projectile;

    [Tooltip("Transform for the point where projectiles are spawned.")]
    [SerializeField] public Transform fireSpawnPosition;

    [Header("Weapon Settings")]

    [Tooltip("Determines the speed of the turret pivot.")]
    [SerializeField] public float pivotSpringDampRatio;

    [Header("Precision / Optimization")]
    [Tooltip("Time interval in seconds for re-acquiring target.")]
    [SerializeField] public float tryAcquireTargetInterval = 5.0f;

    [Header("Firing Settings")]

    [Tooltip("Maximum allowed angle between the direction the turret is pointing and the target for the turret to start firing.")]
    [SerializeField] public float firingAngleThreshold;

    [Tooltip("Random factor to add variability to the salvo cooldown.")]
    [SerializeField] public float salvoCoolDownJitter;

    [FormerlySerializedAs("numMissilePerSalvo")]
    [Tooltip("Number of shots fired in a single salvo.")]
    [SerializeField] public int shotsPerSalvo;
    [Tooltip("Time in seconds between individual shots within a salvo.")]
    [SerializeField] public float timeBetweenShots;

    [Tooltip("Random factor to add variability to the time between shots.")]
    [SerializeField] public float timeBetweenShotsJitter;

    [Header("Idle Settings")]
    [Tooltip("Enable or disable idle tracking.")]
    [SerializeField] public bool idleTrack;
    [Tooltip("Pause time in seconds when turret reaches idle target.")]
    [SerializeField] public float idlePauseAtTarget;
    [Tooltip("First idle target for the turret.")]
    [SerializeField] public Transform idleTargetA;
    [Tooltip("Second idle target for the turret.")]
    [SerializeField] public Transform idleTargetB;
    public float _nextAcquireTargetTimeStamp = -1f;
    public float _timeToCooldown;

    public Transform _currentIdleTarget;
    public float _currentIdlePause;

    // Initialize components and startup state at start of game
    public override void Start()
    {
    }

    // Handle ongoing state and transitions of turret at every frame
    public override void Update()
    {
        // Base update runs on every client, so shared turret behaviour keeps working on non-hosts;
        // only the target logic below is limited to the host.
        base.Update();

        // Only host can "activate / deactivate" the turret and change targets
        if (!NetworkHandler.IsHost())
            return;

        // Idle mode sweeps between the two idle targets. Any other mode follows the assigned
        // target.
        if (turretMode == TurretMode.Idle)
        {
            // Idle tracking routines
            IdleTrack();
        }
        else
        {
            // Copied every frame, so a target cleared elsewhere also clears the tracked target
            // here.
            currentTarget = target;
            // Pushes the next acquire time forward by tryAcquireTargetInterval, only while a
            // target exists. For example, at time 12 with the default 5, the next acquire time
            // becomes 17.
            if (target != null && Time.time >= _nextAcquireTargetTimeStamp)
                _nextAcquireTargetTimeStamp = Time.time + tryAcquireTargetInterval;
        }
    }

    // Handles idle tracking of the turret
    public void IdleTrack()
    {
        // Does not currently support host handoff
        if (_currentIdleTarget == null)
        {
            // The sweep always starts at idleTargetA. With no A assigned, idle tracking does
            // nothing, even if B is set.
            _currentIdleTarget = idleTargetA;

            if (_currentIdleTarget == null)
                return;
        }

        // Read before the pause is reset below, so arriving at a target starts the pause. The
        // target only swaps on a later frame, once the countdown has reached zero.
        bool pauseDone = _currentIdlePause <= 0.0f;

        // Check if the turret is approximately at target pos
        if ((transform.position - _currentIdleTarget.position).sqrMagnitude <= 10.0f)
        {
            // The arrival radius is a squared distance of 10, about 3.16 units. While inside it,
            // the pause keeps being reset until the swap happens.
            if (pauseDone)
                _currentIdleTarget = _currentIdleTarget == idleTargetA ? idleTargetB : idleTargetA;

            _currentIdlePause = idlePauseAtTarget;
        }
        else
        {
            // Aim at the idle point and drop any combat target, so the turret does not fire while
            // sweeping.
            turretLook = _currentIdleTarget.position;

            currentTarget = null;
        }

        // Counts down only after the pause has begun. The value can go slightly below zero, and
        // that still counts as done.
        if (!pauseDone)
            _currentIdlePause -= Time.deltaTime;
    }

    public IEnumerator SalvoLaunchTiming()
    {
        yield return null;
    }

    public override void ProjectileSpawned(SyncedProjectile projectile)
    {
        base.ProjectileSpawned(projectile);
    }

    public override SyncedProjectile GetProjectilePrefab()
    {
        // The cast throws if the referenced behaviour is not a SyncedProjectile.
        return (SyncedProjectile)projectile.Component;
    }
}
