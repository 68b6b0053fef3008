/*
 * Finds and resolves collisions for a player ship. While the component is enabled, a network-time
 * job calls TestAllCollisions every 0.5 s. That method turns the component off when the ship is
 * missing, dead or on a group platform, and does nothing while in the void. Otherwise it sweeps
 * the ship's rigidbody along its velocity. Each hit, and each collider passed to
 * TestCollisionWith, goes to HandleShipCollision, which uses GetCollisionVelocities to resolve
 * velocities. Against another player ship it also deals collision damage; against other platforms
 * it rewrites velocities. Entering the void turns off the ship colliders on the platform's
 * collision handler.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Ship.VoidJump;
using Gameplay.SpacePlatforms;
using Photon.Pun;
using UnityEngine;

public class PlayerShipCollision : MonoBehaviour
{
    public const float ONE_OVER_THOUSAND = 1e-3f; // Used to set minimum length of vector.
    public PlayerControlledShip _playerShip;
    public MovingSpacePlatform _spacePlatform;
    
    public VoidJumpSystem voidJumpSystem;

    public Action<Vector3> OnCollisionEvent;

    /// <summary>
    /// Lower bound of the random ship-to-ship damage roll and the floor of the speed-based damage
    /// clamp. It must also be at least MinDamageThreshold for the speed-based hit to apply.
    /// </summary>
    public float collisionDamage = 5.0f;
    public float MinDamageThreshold = 0.1f;
    /// <summary>
    /// Scales the (1 - clamped energy loss) term of the speed-based damage formula.
    /// </summary>
    public float collisionSpeedDamageMultiplayer = 20f;
    /// <summary>
    /// Upper bound of the random roll and of the speed-based clamp.
    /// </summary>
    public float maxCollisionDamage = 30f;
    /// <summary>
    /// Scales the velocity term of the formula, which adds at most 0.2 times this value because the
    /// squared speed is clamped to 1.
    /// </summary>
    public float collisionVelocityMultiplier = 1f;
    public DamageType DamageType = DamageType.kCollision;


    /// <summary>
    /// Every collision method returns early when this list is empty. Only the collider at index 0
    /// is passed to HandleShipCollision.
    /// </summary>
    public List<Collider> PlayerShipColliders = new List<Collider>();

    // Ship Collision Rays
    public Transform CollisionCastPointA;
    /// <summary>
    /// Together with CollisionCastPointA, this is only read by OnDrawGizmos, which draws spheres of
    /// CastSphereRadius at both points.
    /// </summary>
    public Transform CollisionCastPointB;
    public float CastSphereRadius = .66f;
    /// <summary>
    /// RepulsionSystem compares the layer of contacted objects against this value.
    /// </summary>
    public const int STATIC_OBJECT_COLLISION_LAYER = 10;
    public const float CAST_RANGE_SPEED_MULTIPLIER = .3f;
    
    /// <summary>
    /// OnEnable checks RepeatEvent before scheduling, so a handle that already holds a job is not
    /// replaced by a second one.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle eventHandle;
    
    /// <summary>
    /// The 64-slot array is replaced by whatever SweepTestAll returns, so its length matches the
    /// hit count of the last sweep.
    /// </summary>
    public RaycastHit[] validColliderRaycastHits = new RaycastHit[64];
    public int validColliderRaycastCount;

    public void Awake()
    {
        // Paired with the unsubscribe in OnDestroy, so voidJumpSystem must be assigned before
        // Awake runs.
        voidJumpSystem.OnVoidEntered += OnVoidEntered;
    }

    public void OnDestroy()
    {
        voidJumpSystem.OnVoidEntered -= OnVoidEntered;
    }

    /// <summary>
    /// Acts only when _spacePlatform is the ship's own platform. It then turns collision off for
    /// each ship collider and clears the handler's list of other colliders.
    /// </summary>
    public void OnVoidEntered()
    {
        if (PlayerShipColliders.Count == 0)
        {
            return;
        }
        
        var playerShip = _playerShip;
        var otherPlatform = _spacePlatform;

        if (otherPlatform != playerShip.spacePlatform)
        {
            return;
        }

        if (otherPlatform == null || playerShip == null)
        {
            return;
        }

        for (int i = 0; i < PlayerShipColliders.Count; ++i)
        {
            playerShip.spacePlatform.collisionHandler.SetCollision(PlayerShipColliders[i], false);
        }
        playerShip.spacePlatform.collisionHandler.ClearOtherColliders();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (PlayerShipColliders.Count == 0)
        {
            return;
        }

        // The match is an ordinal substring test on the GameObject name. For a match, collision
        // between the trigger and every ship collider is turned off.
        if (other.name.Contains("Enemy"))
        {
            for (int i = 0; i < PlayerShipColliders.Count; ++i)
            {
                _spacePlatform.collisionHandler.ToggleCollisionBetween(PlayerShipColliders[i], other, false);
            }
        }
    }

    /// <summary>
    /// Ignores colliders that have no MovingSpacePlatform parent, the Void collider of the platform
    /// the ship is attached to, asteroids, and ship modules whose collisions are disabled. Every
    /// remaining collider goes through the toggle-and-resolve loop below.
    /// </summary>
    public void TestCollisionWith(Collider other)
    {
        if (PlayerShipColliders.Count == 0)
        {
            return;
        }

        var otherPlatform = other.GetComponentInParent<MovingSpacePlatform>();
        var playerShip = _playerShip;

        if (otherPlatform == null || playerShip == null)
        {
            return;
        }

        // if the void collider is being collided with
        if (otherPlatform == playerShip.spacePlatform.attachedToPlatform && other.name.Contains("Void"))
        {
            return;
        }

        var otherPlatformType = otherPlatform.platformType;

        if (otherPlatformType == PlatformType.ASTEROID) return;

        if (StaticColliderProvider.IsShipModuleWithDisabledCollisions(other))
        {
            return;
        }

        for (int i = 0; i < PlayerShipColliders.Count; ++i)
        {
            // Collision is turned on unless the ship's platform has didJustGetDetachedFromPlatform
            // set.
            _spacePlatform.collisionHandler.ToggleCollisionBetween(PlayerShipColliders[i], other, !playerShip.spacePlatform.didJustGetDetachedFromPlatform);

            var unparentedCollider = PlayerShipColliders[i];
            var collision = other;

            // Only the first ship collider is resolved, so one contact applies the velocity change
            // and damage once rather than once per collider.
            if (i == 0)
            {
                HandleShipCollision(unparentedCollider, collision);
            }
        }   
    }

    public void FixedUpdate()
    {
    }

    /// <summary>
    /// Setting enabled to false runs OnDisable, which clears the handler's lists and cancels the
    /// repeating job that calls this method.
    /// </summary>
    public void TestAllCollisions()
    {
        if (_playerShip == null)
        {
            enabled = false;
            return;
        }

        // If ship has been disabled, disabled components of this behavior
        if (_playerShip.IsAlive == false)
        {
            enabled = false;
            return;
        }

        // If ship is in a groupInPlatform platform, disabled components of this behavior
        if (_playerShip.spacePlatform.platformType == PlatformType.GROUP)
        {
            enabled = false;
            return;
        }

        // While in the void the component stays enabled but no sweep is cast.
        if (voidJumpSystem.IsInVoid())
        {
            enabled = true;
            return;             
        }

        enabled = true;
        CastForCollisions();
    }
    
    public void OnEnable()
    {
        if (eventHandle.RepeatEvent == null)
        {
            // The job checks the platform type again on each run, so group platforms are skipped
            // even if the component is still enabled.
            eventHandle = NetworkTime.ScheduleActionRepeating(.5f, false, () =>
            {
                if (_spacePlatform.platformType != PlatformType.GROUP)
                {
                    TestAllCollisions();
                }
            });
        }
    }

    public void OnDisable()
    {
        // Releases the handler's tracked colliders and listeners whenever the component stops,
        // including when TestAllCollisions turns it off.
        _spacePlatform.collisionHandler.ClearOtherColliders();
        _spacePlatform.collisionHandler.ClearCollisionListeners();
        NetworkTime.CancelActionRepeating(eventHandle);
    }

    /// <summary>
    /// The rigidbody sweep runs only when i is 0, so each pass casts at most one sweep. A null
    /// collider at any index ends the pass.
    /// </summary>
    public void CastForCollisions()
    {
        if (PlayerShipColliders.Count == 0)
        {
            return;
        }

        for (int i = 0; i < PlayerShipColliders.Count; ++i)
        {
            var playerShipObj = PlayerShipColliders[i];

            if (playerShipObj == null)
            {
                Debug.Log("This ship already got destorted");
                return;
            }

            if (_spacePlatform.platformType != PlatformType.GROUP && i == 0)
            {
                // The sweep length grows with speed. At a speed of 20, it reaches 20*0.3 = 6 units
                // along the direction of travel. The sweep covers the whole rigidbody, so it runs
                // once per pass.
                validColliderRaycastHits = _spacePlatform.Rigidbody.SweepTestAll(_spacePlatform.Rigidbody.velocity.normalized, _spacePlatform.Speed * CAST_RANGE_SPEED_MULTIPLIER);
                validColliderRaycastCount = validColliderRaycastHits.Length;

                // Each hit is resolved against the first ship collider, so several hits in one
                // sweep apply several velocity changes in a row.
                for (int c = 0; c < validColliderRaycastCount; ++c)
                {
                    var hit = validColliderRaycastHits[c];

                    var unparentedCollider = PlayerShipColliders[i];
                    var collision = hit.collider;

                    HandleShipCollision(unparentedCollider, collision);
                }
            }
        }
    }

    /// <summary>
    /// Returns false when the other collider has no MovingSpacePlatform parent or belongs to a
    /// group platform, and true once a response has been applied.
    /// </summary>
    public bool HandleShipCollision(Collider shipCollider, Collider worldCollider)
    {
        var otherPlatform = worldCollider.GetComponentInParent<MovingSpacePlatform>();
        var playerShipPlatform = _playerShip.spacePlatform;

        if (otherPlatform == null)
        {
            Debug.Log($"Missing other platform of collider {worldCollider.name}");
            return false;
        }

        if (otherPlatform.platformType == PlatformType.GROUP)
        {
            Debug.Log("OTHER PLATFORM YIELDED GROUP TYPE!");
            return false;
        }

        // This stays Vector3.zero, so the debug rays drawn from it start at the world origin.
        Vector3 collisionLocalPointOnShip = Vector3.zero;

        // These offsets and velocities feed only the debug rays in the non-player branch.
        var gizmoOriginOffsetA = otherPlatform.Rigidbody.gameObject.transform.right * 0.2f;
        var gizmoOffsetA = otherPlatform.Rigidbody.velocity;

        var gizmoOriginOffsetB = playerShipPlatform.Rigidbody.gameObject.transform.right * 0.2f;
        var gizmoOffsetB = playerShipPlatform.Rigidbody.velocity;
        
        // In this branch only the local ship's velocity is replaced; the other ship keeps its own.
        if (otherPlatform.platformType == PlatformType.PLAYER)
        {
            var otherShip = otherPlatform.GetComponent<PlayerControlledShip>();

            var other_x = otherPlatform.transform.position;
            // BUG: otherPlatform.Rigidbody.velocity is NaN if velocity is bogus on platform...sanatize that.
            var other_v = otherPlatform.Rigidbody.velocity;
            var other_m = otherPlatform.Rigidbody.mass;

            // Conservation of Momentum and Conservation of Kinetic Energy;
            GetCollisionVelocities(
                playerShipPlatform.transform.position,
                playerShipPlatform.Rigidbody.velocity,
                playerShipPlatform.Rigidbody.mass,
                other_x,
                other_v,
                other_m,
                out var y_1_new,
                out var y_2_new,
                out var loss_1,
                out var loss_2);

            // Does the ship physics need rebounding off the player ship?
            // For balance, maybe we want to guarantee that the player ship
            // loses velocity due to bumps from external objects...
            // In which case we want one way collision detection on asteroids
            // that lose velocity outside the scope of the calculation here.
            // 07/14/2023 - Actually Player Only Control of things can work 
            // is if the player cannot get hit by something at a certain speed.
            // Otherwise, your mercy, your mercy.
            playerShipPlatform.Rigidbody.velocity = y_1_new;

            // When both ships exist and the local platform moves faster than 0.001, both ships
            // take the same random hit between collisionDamage and maxCollisionDamage (5 to 30
            // with the defaults).
            if (_playerShip != null && otherShip != null && _spacePlatform.Speed >= 0.001f)
            {
                var collisionDamageResult = UnityEngine.Random.Range(collisionDamage, maxCollisionDamage);
                
                _playerShip.TakeHit(new CollisionDamage(collisionDamageResult));
                otherShip.TakeHit(new CollisionDamage(collisionDamageResult));

                var normalFromAlly = (_spacePlatform.transform.position - otherPlatform.transform.position).normalized;
                Debug.DrawRay(collisionLocalPointOnShip, normalFromAlly, Color.green, 5.0f);
            }

            var normalFromPlayer = (playerShipPlatform.transform.position - other_x).normalized;

            var shipDamage = collisionDamage;
            var shipMinDamage = MinDamageThreshold;
            // This is a second hit on the local ship, so one player-to-player contact can damage
            // it twice.
            if((_playerShip != null && shipDamage >= shipMinDamage) && _spacePlatform.Speed >= 0.001f)
            {
                // Example with the defaults: loss_1 = 0 and a new squared speed of 4 give (1 - 0)
                // * 20 + 1 * 0.2 * 1 = 20.2, which stays inside [5, 30]. loss_1 = 1 gives 0.2,
                // which is clamped up to 5.
                var damageFormula = Mathf.Clamp(((1f - Mathf.Clamp01(loss_1)) * collisionSpeedDamageMultiplayer) + (Mathf.Clamp01(Mathf.Abs(y_1_new.sqrMagnitude)) * 0.2f * collisionVelocityMultiplier), shipDamage, maxCollisionDamage);
                _playerShip.TakeHit(new CollisionDamage(damageFormula));

                Debug.DrawRay(collisionLocalPointOnShip, normalFromPlayer, Color.blue, 5.0f);
            }

            Debug.DrawRay(collisionLocalPointOnShip, y_1_new, Color.yellow, 5.0f);
        }
        else
        {
            // For non-player platforms, the contact position is taken from the hit collider's
            // transform instead of the platform centre.
            var other_x = worldCollider.transform.position;
            // BUG: otherPlatform.Rigidbody.velocity is NaN if velocity is bogus on platform...sanatize that.
            Vector3 other_v = otherPlatform.platformType != PlatformType.GROUP
                ? otherPlatform.Rigidbody.velocity
                // Should technically be based on other_x, not center of mass.
                : otherPlatform.Rigidbody.GetPointVelocity(other_x);
            var other_m = otherPlatform.platformType != PlatformType.GROUP
                ? otherPlatform.Rigidbody.mass
                : 1f;

            // Conservation of Momentum and Conservation of Kinetic Energy;
            GetCollisionVelocities(
                playerShipPlatform.transform.position,
                playerShipPlatform.Rigidbody.velocity,
                playerShipPlatform.Rigidbody.mass,
                other_x,
                other_v,
                other_m,
                out var v_1_new,
                out var v_2_new,
                out var _,
                out var _);

            // Each side's velocity is written only when that platform's ShouldOwnOtherPlatform is
            // true, and first passes through its ConstrainToPlatform.
            if (playerShipPlatform.ShouldOwnOtherPlatform)
            {
                _playerShip.spacePlatform.Rigidbody.velocity = playerShipPlatform.ConstrainToPlatform(v_1_new);
            }

            // Apply transformation on the side of the other object.
            if (otherPlatform.ShouldOwnOtherPlatform)
            {
                otherPlatform.Rigidbody.velocity = otherPlatform.ConstrainToPlatform(v_2_new);
            }
            
            Debug.DrawRay(playerShipPlatform.transform.position + gizmoOriginOffsetA, gizmoOffsetA, Color.black, 5.0f);
            Debug.DrawRay(otherPlatform.transform.position + gizmoOriginOffsetB, gizmoOffsetB, Color.white, 5.0f);
            Debug.DrawRay(collisionLocalPointOnShip, gizmoOffsetB, Color.magenta, 5.0f);
        }

        return true;
    }

    // Solves the basic two rigidbody collision in one dimension with restitution.
    public static void GetCollisionVelocities(
        Vector3 x_1,
        Vector3 v_1,
        float m_1,
        Vector3 x_2,
        Vector3 v_2,
        float m_2,
        out Vector3 v_1_new,
        out Vector3 v_2_new,
        out float e_diff_1,
        out float e_diff_2)
    {
        // An elastic exchange along the line between the two positions; the velocity part across
        // that line is left unchanged.
        var v_diff_1 = v_1 - v_2;
        // When the positions coincide, normalized returns the zero vector, so neither velocity
        // changes.
        var norm_x_diff = (x_1 - x_2).normalized;

        // Projects v1-v2 onto the line joining the centers of the two bodies.
        var v_diff_1_o = Vector3.Dot(v_diff_1, norm_x_diff) * norm_x_diff;
        var v_diff_2_o = -v_diff_1_o;
        // The kinetic energy of the relative motion, computed with the reduced mass m1*m2/(m1+m2)
        // and the full relative velocity.
        var K_diff_old = 0.50f * m_1 * m_2 / (m_1 + m_2) * v_diff_1.sqrMagnitude;

        // Example: m1 = m2 = 1, x1 = (0,0,0), x2 = (1,0,0), v1 = (1,0,0), v2 = 0. The projected
        // difference is (1,0,0), so v1 becomes 0 and v2 becomes (1,0,0), meaning the bodies swap
        // velocities.
        v_1_new = v_1 - v_diff_1_o * (2f * m_2 / (m_1 + m_2));
        v_2_new = v_2 - v_diff_2_o * (2f * m_1 / (m_1 + m_2));

        // Confirm conservation.
        var K_diff_new = 0.50f * m_1 * m_2 / (m_1 + m_2) * (v_1_new - v_2_new).sqrMagnitude;

        // Fancy version does not work.
        var K_diff_loss = K_diff_new - K_diff_old;

        // The new relative velocity is the old one with its centre-line part reversed, so its
        // length is unchanged. K_diff_loss is therefore zero apart from rounding, which puts
        // e_diff_1 near 0 and e_diff_2 near 1.
        e_diff_1 = ToFloat(K_diff_loss / (.5f * m_1 * v_1.sqrMagnitude));
        e_diff_2 = (1f - ToFloat(K_diff_loss / (.5f * m_2 * v_2.sqrMagnitude)));
    }

    public static float ToFloat(double v)
    {
        return (float)v;
    }

    /// <summary>
    /// Draws the two cast points in the editor, and needs both transforms to be assigned.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.DrawSphere(CollisionCastPointA.position, CastSphereRadius);
        Gizmos.DrawSphere(CollisionCastPointB.position, CastSphereRadius);
    }
}
