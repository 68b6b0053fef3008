/*
 * The grappling hook's head projectile. Each fixed tick from the ability moves it along its
 * velocity and sphere-casts ahead against TARGET_MASK. TryHit then classifies the nearest hits as
 * valid, invalid or carryable targets, and the projectile parents itself to what it struck and
 * stops. The outcome is reported through OnValidCollision, OnInvalidCollision or OnTimedOut, and
 * the moving space platform it belongs to is tracked so it can follow the player's platform.
 * Balance values are read at Awake or, when balance data isn't ready, by tasks scheduled against
 * the destroy token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Player;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.Atmosphere;
using Gameplay.SpacePlatforms;
using UnityEngine;
using UnityEngine.Events;

public partial class GrapplingHookProjectile : SimulatedProjectile
{
  [SerializeField]
  public RoomPoint roomPoint;

  /// <summary>
  /// Layer bitmask with bits 6, 10 and 27 set, used as the filter for the collision sphere casts.
  /// </summary>
  public const int TARGET_MASK = (1 << 6) |
                                 (1 << 10) |
                                 (1 << 27);

  [Header("Events")]
  public UnityEvent<Transform, Vector3> OnValidCollision;
  public UnityEvent<Vector3 /*collision normal*/> OnInvalidCollision;
  public UnityEvent<Vector3 /*collision normal*/> OnTimedOut;

  [NonSerialized]
  public MovingSpacePlatform MovingSpacePlatformAttachedTo;

  public float lifetime;
  public bool hasImpacted;
  public Vector3 localOffsetToHitTransform;

  public Room room;
  public SpacePlatform parentPlatform;

  [NonSerialized]
  public Vector3 CollisionNormal;

  [NonSerialized]
  public CarryableObject AttachedToCarryable;

  [NonSerialized]
  public bool CanAttractCarryables = false;

  public override void Awake()
  {
    v = gameObject.GetOrAddComponent<CGPhotonView>();
    base.Awake();

    // When balance data is already loaded, lifetime and carryable attraction are set at once.
    // Otherwise they are deferred to tasks tied to the object's destroy cancellation token.
    if (BalanceData.IsReady)
    {
      lifetime = BalanceData.GrabLifetime;
      CanAttractCarryables = PhotonView.group == BalanceData.CLASS_ABILITY_PUN_GROUP;
      return;
    }

    OnDestroyToken = new AsyncTokenSource(this.destroyCancellationToken);

    TaskHelper.ScheduleDestroyIfCancelled(() =>
    {
      if (BalanceData.IsReady)
      {
        lifetime = BalanceData.GrabLifetime;
      }
    }, OnDestroyToken.Token);

    TaskHelper.ScheduleDestroyIfCancelled(() => BalanceData.IsReady, () =>
    {
      CanAttractCarryables = PhotonView.group == BalanceData.CLASS_ABILITY_PUN_GROUP;
    }, OnDestroyToken.Token);
  }

  public void OnDestroy()
  {
  }

  public override void ShootTick(float timeOffset)
  {
    UpdateAtmosphereData();

    // Once lifetime runs out the projectile counts as impacted and reports that it timed out.
    if (Time.time - initialTime > lifetime)
    {
      hasImpacted = true;
      OnTimedOut?.Invoke(CollisionNormal);
    }

    // The projectile's offset from the struck object, in that object's local axes. It is zero
    // before any impact.
    Vector3 hitPoint = impactedTargetTransform == null
      ? Vector3.zero
      : impactedTargetTransform.InverseTransformVector(transform.position - impactedTargetTransform.position);

    // Distance advances by speed times the fixed step; for example, 40 units/s at 0.02 s adds 0.8.
    distanceTravelled += currentVelocity.magnitude * Time.fixedDeltaTime;

    MultiplyVelocityCurveTick(timeOffset);

    if (applyForces == true)
    {
      ApplyForces(timeOffset);
    }

    // The sweep covers exactly one step of travel from the current position, so a hit is found
    // before the projectile moves past it.
    CheckForCollision(
      transform.position,
      currentVelocity.normalized,
      currentVelocity.magnitude * Time.fixedDeltaTime);

    Vector3 nextPosition = transform.position + currentVelocity * Time.fixedDeltaTime;

    // When the sweep found an impact, the projectile stays where ImpactTarget placed it.
    transform.position = hasImpacted
      ? transform.position
      : nextPosition;

    if (hasImpacted == true)
    {
      currentVelocity = Vector3.zero;
      Rigidbody.SetVelocity(currentVelocity);
    }
    else
    {
      currentVelocity = Rigidbody.CalculateVelocity(currentVelocity);
    }

    float remainingDistance = trajectoryDistance - distanceTravelled;
    Vector3 remainingDirection = currentVelocity.normalized;
    CheckForCollision(hitPoint, remainingDirection * remainingDistance, remainingDistance);
  }

  public void FixedUpdate()
  {
    // When the player is on a different moving platform, the projectile adopts it. If the player
    // is on no moving platform, the previous one is kept.
    if (parentPlatform !=
        LocalPlayer.Instance.ClientUltimateCharacterLocomotion.GetAttachedMovingPlatform())
    {
      if (LocalPlayer.Instance.IsAttachedToMovingSpacePlatform)
      {
        SetPlatform(LocalPlayer.Instance.MovingActivePlatform);
      }
    }
  }

  public void CheckForCollision(Vector3 startPoint, Vector3 velocity, float distance)
  {
    localOffsetToHitTransform = Vector3.zero;

    int collisionCount = Physics.SphereCastNonAlloc(
      startPoint,
      collisionRadius,
      velocity,
      collisionResults,
      distance,
      TARGET_MASK,
      QueryTriggerInteraction.Ignore);

    // Only the first collisionCount entries of the reused buffer are valid. They are copied and
    // sorted nearest first because the cast does not guarantee an order.
    List<RaycastHit> hits = new(collisionResults[..collisionCount]);
    hits.Sort((lhs, rhs) => lhs.distance.CompareTo(rhs.distance));

    int i = 0;
    // Hits are tried nearest first until one is accepted or the projectile has impacted.
    while (!hasImpacted && i < hits.Count)
    {
      RaycastHit result = hits[i++];
      if (TryHit(result.collider, result.transform, result.point, result.normal))
      {
        break;
      }
    }

    // With no impact, the whole trajectory counts as travelled. As a result, the remaining
    // distance used by the second check in ShootTick is zero.
    if (!hasImpacted)
    {
      distanceTravelled = trajectoryDistance;
    }
  }

  public bool TryHit(
    Collider hitCollider,
    Transform hitTransform,
    Vector3 hitPoint,
    Vector3 hitNormal)
  {
    // A carryable that is not part of this projectile is struck and recorded but returns false.
    // Because ImpactTarget sets hasImpacted, the loop then exits without raising any collision
    // event.
    if (hitCollider.HasComponent(out CarryableObject carryable))
    {
      if (!hitCollider.transform.IsChildOf(this.transform))
      {
        ImpactTarget(hitTransform, hitPoint);
        AttachedToCarryable = carryable;
        return false;
      }
    }

    if (hitCollider.gameObject.layer == ClientNetworkManager.PLAYER_COLLIDER)       //swivel chairs!
    {
      // Objects on this layer count as valid only when a parent has a Rigidbody. The hook attaches
      // to that Rigidbody's transform, using the struck object's moving platform.
      UnityEngine.Rigidbody TargetRigidBody = hitCollider.GetComponentInParent<UnityEngine.Rigidbody>();
      if (TargetRigidBody == null)
      {
        return false;
      }

      ImpactValidTarget(TargetRigidBody.transform, hitPoint, hitNormal, hitTransform.GetMovingSpacePlatform());

      return true;
    }

    // if player has carryable, then do not attract
    if (controller == null || controller.localPlayer == null || controller.localPlayer.gameObject == null)
    {
      return false;
    }

    if (controller.localPlayer.gameObject.HasComponent(out CarryableInteract carryableInteract))
    {
      if (carryableInteract.Carrying != null)
      {
        return false;
      }
    }

    // PLATFORM SHIP LOGIC
    if (hitTransform.TryGetComponent(out UnityEngine.Rigidbody rb))
    {
      // Ship parts are valid only when they carry a WeldPoint. Any other ship part is an invalid
      // hit, which still stops the projectile.
      if (hitTransform.TryGetComponent(out ShipPart shipPart))
      {
        if (shipPart.TryGetComponent(out WeldPoint weldPoint))
        {
          ImpactValidTarget(rb.transform, hitPoint, hitNormal);
          return true;
        }

        ImpactInvalidTarget(rb.transform, hitPoint, hitNormal);
        return true;
      }

      if (rb.transform.HasComponent(out AnimatedInteractableDoor door))
      {
        ImpactValidTarget(rb.transform, hitPoint, hitNormal);
        return true;
      }

      // Any other rigidbody on a moving platform is valid unless it belongs to this projectile.
      // The hit offset is then stored in the target's local space.
      if (hitTransform.GetMovingSpacePlatform() != null && hitTransform.IsChildOf(this.transform) == false)
      {
        ImpactValidTarget(hitTransform, hitPoint, hitNormal, hitTransform.GetMovingSpacePlatform());

        localOffsetToHitTransform = hitTransform.InverseTransformVector(transform.position - hitTransform.position);

        return true;
      }

      return false;
    }

    return false;
  }

  public void ImpactValidTarget(
    Transform impactedTargetTransform,
    Vector3 impactPoint,
    Vector3 normal,
    MovingSpacePlatform overridePlatform = null)
  {
    ImpactTarget(impactedTargetTransform, impactPoint);
    // Listeners receive localPosition after ImpactTarget has parented the projectile, so it is the
    // offset in the target's space.
    OnValidCollision?.Invoke(impactedTargetTransform, transform.localPosition);
    if (overridePlatform != null)
    {
      SetPlatform(overridePlatform);
    }

    AttachedToCarryable = impactedTargetTransform.GetComponent<CarryableObject>();
    CollisionNormal = normal;
  }

  public void ImpactInvalidTarget(Transform impactedTargetTransform, Vector3 impactPoint, Vector3 normal)
  {
    $"Hit invalid target-{impactedTargetTransform.name}".LogToConsole();
    ImpactTarget(impactedTargetTransform, impactPoint);
    OnInvalidCollision?.Invoke(normal);
    // Forcing re-derives the attached moving platform from parentPlatform even when it is
    // unchanged.
    SetPlatform(parentPlatform, force: true);
  }

  public void ImpactTarget(Transform impactedTargetTransform, Vector3 impactPoint)
  {
    this.impactedTargetTransform = impactedTargetTransform;

    // Kinematic mode and zero velocity freeze the projectile. Parenting it after placing it at the
    // impact point keeps it at that spot on the target as the target moves.
    Rigidbody.isKinematic = true;
    currentVelocity = Vector3.zero;

    transform.position = impactPoint;
    transform.parent = impactedTargetTransform;

    hasImpacted = true;
    endPlaybackTime = RenderTime;
  }

  public void UpdateAtmosphereData()
  {
    // Once a room is known, it is reapplied each tick instead of being looked up again.
    if (room != null)
    {
      roomPoint.SetRoom(room);
    }
    else
    {
      roomPoint.UpdatePoint();
      room = roomPoint.RoomNow;
    }
  }

  public void SetPlatform(SpacePlatform platform, bool force = false)
  {
    // Only moving platforms are stored; any other platform, or null, clears the field.
    if (force || platform != MovingSpacePlatformAttachedTo)
    {
      MovingSpacePlatformAttachedTo = null;

      if (platform is MovingSpacePlatform movingPlatform)
      {
        MovingSpacePlatformAttachedTo = movingPlatform;
      }
    }
  }

  public bool BlockedLineOfSightToPlayer(Player player, Vector3 position, float consideredReachedDistance)
  {
    // LINE OF SIGHT ASSIST

    RaycastHit result;
    Vector3 playerPosition = player.transform.position;
    Vector3 vectorToPlayer = playerPosition - transform.position;
    // True only when the sphere cast toward the player hits something on layers 1, 2 or 5 and that
    // hit is farther than consideredReachedDistance from the player, so a blocker right next to
    // the player does not count. The radius scales with the projectile's scale; for example, 0.2
    // times the magnitude of (1,1,1) is about 0.35.
    return Physics.SphereCast(
      transform.position,
      0.2f * transform.localScale.magnitude,
      vectorToPlayer,
      out result, vectorToPlayer.magnitude,
        (1 << 1) +
        (1 << 2) +
        (1 << 5)) &&
           Vector3.Distance(result.point, playerPosition) > consideredReachedDistance;
  }
}
