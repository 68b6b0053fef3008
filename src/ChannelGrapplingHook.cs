/*
 * A grappling hook class ability. Pressing the key spawns a head projectile near the camera, and
 * fixed updates advance it; the projectile's collision events decide what happens next. A valid
 * hit starts the ability and schedules EndGrapplingStart, which locks normal movement and raises
 * OnGrapplingStart. UpdatePosition then disables gravity, applies one impulse along the camera and
 * keeps pulling through ProjectileTick. Key release, a floor-like collision, landing, time-out or
 * an expired hold window each end in grapplingStop, and these handlers coordinate through the
 * projectile reference, grapplingStartHandle and the locomotion movement flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Player;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Profile;
using SYSALIN.Ship.Hull;
using Gameplay.Damage;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public partial class ChannelGrapplingHook : FiniteDurationClassAbility
{
  public const float PROJECTILE_SPAWN_FORWARD_OFFSET = 0f;

  public const int LOST_LOS_COUNT_TOLERANCE = 5;

  [SerializeField]
  public GrapplingHookProjectile headProjectilePrefab;
  [SerializeField]
  public float projectileSpeed;
  [SerializeField]
  public ModifiableFloat range;
  [SerializeField]
  public float characterGrappleMaxSpeed;
  [SerializeField]
  public float characterGrappleAcceleration;
  [SerializeField]
  public float characterUpwardsPushWhenGrappleStart;
  [SerializeField]
  public float consideredReachedDistance;
  /// <summary>
  /// Seconds after the key press after which UpdatePosition stops a pull that is still in hold
  /// mode.
  /// </summary>
  [SerializeField]
  public float timeToConsiderHold;
  /// <summary>
  /// Written to AbilityCooldown when the hook lands on an invalid surface.
  /// </summary>
  [SerializeField]
  public float cooldownWhenHookMiss;

  /// <summary>
  /// Set to true only by a valid collision. While it is false, UpdatePosition returns right after
  /// its gravity check.
  /// </summary>
  public bool attachedToValidSurface;
  public int blockedLOSCounter;
  public float lastKeyPressTimestamp;
  /// <summary>
  /// Set when a shot is fired and cleared when the key is released during the pull. While it stays
  /// set, UpdatePosition stops the grapple once timeToConsiderHold has passed since the key press.
  /// </summary>
  public bool holdMode;

  [NonSerialized]
  [HideInInspector]
  public GrapplingHookProjectile ActiveHeadProjectileInstance;

  public Action OnGrapplingStart;
  public Action OnProjectileSpawned;

  public RepeatEventScheduler.RepeatEventHandle grapplingStartHandle;
  public CarryableInteract interactAbility;

  /// <summary>
  /// Falls back to the character position when the locomotion component or its linked
  /// look-direction ability is missing. Otherwise it casts along the look direction from a point
  /// 0.4 units to the camera's left. The spawn point is pulled back only when something on the
  /// three named layers is within 4.25 units.
  /// </summary>
  public Vector3 ProjectileSpawnPosition
  {
    get
    {
      Transform mainCameraTransform = UltimateCharacterController.MainCameraTransform;
      Vector3 cameraSpawnPosition = mainCameraTransform.position + mainCameraTransform.TransformDirection(new Vector3(-0.4f, 0f, 0f));
      UltimateCharacterLocomotion character = ultimateCharacterController.createdCharacter.GetComponent<UltimateCharacterLocomotion>();
      if (character != null)
      {
        AbilityLinkedLookDirection lookDirectionAbility = character.GetAbility<AbilityLinkedLookDirection>();
        if (lookDirectionAbility != null)
        {
          Vector3 position = lookDirectionAbility.transform.position;

          //visible on camera position
          Vector3 origin = lookDirectionAbility.GetLookDirection(cameraSpawnPosition, false, position, false);

          // handActualPosition + cameraPosition forward = actualPos
          Vector3 raycastOrigin = origin + cameraSpawnPosition;

          float spawnDistance = 16f;       // How close can grappling hook spawn from player.
          Ray projectileSpawnRay = new Ray(cameraSpawnPosition, origin);        // grab effect is spawned from hand, but ray is cast from camera on client, and from server player position. this offsets the ray with the local placement of the hand bone away same as camera.

          Debug.DrawRay(cameraSpawnPosition, origin.normalized * spawnDistance, Color.green);
          // The return value is ignored. An unset RaycastHit has a null collider, and the check
          // below relies on that.
          Physics.Raycast(projectileSpawnRay, out RaycastHit hit, spawnDistance, LayerMask.GetMask("Static", "Interactable", "Level"));

          // Nothing hit, or a hit farther than 4.25 units, keeps the unadjusted origin.
          if (hit.collider == null || hit.distance > 4.25f)
          {
            return raycastOrigin;
          }

          // For a hit at 3 units the spawn point moves 1 unit along the look direction, i.e. 2
          // units short of the hit.
          Vector3 correctedSpawnpoint = raycastOrigin + origin.normalized * (hit.distance - 2);
          return correctedSpawnpoint;
        }
      }

      return Character.transform.position;
    }
  }

  public Quaternion ProjectileSpawnRotation
  {
    get
    {
      Transform mainCameraTransform = UltimateCharacterController.MainCameraTransform;
      return mainCameraTransform.rotation;
    }
  }

  public override void Awake()
  {
    base.Awake();
  }

  public override void Start()
  {
    base.Start();

    lineOfSightAssitance = BalanceData.GrappleLOSAssist;
  }

  public override void ApplyClassAbilityEffect()
  {
    base.ApplyClassAbilityEffect();
    // Types[0] is cast directly to CarryableInteract, so the first entry of that prefab's list
    // must have that type or the cast throws.
    interactAbility = (CarryableInteract)BalanceData.prefabCarryableInteraction.Types[0];
  }

  public override void ActivationKeyPressed(UnityEngine.InputSystem.InputAction.CallbackContext obj)
  {
    // Only one hook can be in flight, so a press while ActiveHeadProjectileInstance exists is
    // ignored.
    if (ActiveHeadProjectileInstance == null && Enabled)
    {
      lastKeyPressTimestamp = Time.time;
      ShootHeadProjectile();

      // Movement is locked before the grapple connects only in first person with
      // disableMovementUntilGrappled set. EndGrapplingStart or the key release clears the lock.
      if (disableMovementUntilGrappled && Character.HasComponent(out FirstPersonController firstPersonController) && firstPersonController.enabled)
      {
        locomotion.PreMovementDisabled = true;
      }
    }
  }

  public override void ActivationKeyLetGo(UnityEngine.InputSystem.InputAction.CallbackContext obj)
  {
    if (grapplingStartHandle != null && grapplingStartHandle.IsRunning && Enabled)
    {
      // if I am still button pressed but grappling was not yet started, it means I have cancelled a valid grapple. So I go into hold mode.  Reset the scheduler, change the letgo action, send message as pressed.
      if (grapplingStartHandle.RemainingTime(nameof(EndGrapplingStart)) > 0 && !locomotion.MovementDisabled)
      {
        grapplingStartHandle.Stop();
        grapplingStartHandle = Scheduler.Instance.ScheduleRepeatingEvent(
          new List<(object,Action)>
          {
            (this, EndGrapplingStart),
            (this, locomotion.Ability<AbilityLinkedLookDirection>().Stop)
          },
          new List<(object, Action)>
          {
            (this, grapplingStop)
          },
          250);
        locomotion.PreMovementDisabled = true;
      }
      else
      {
        // Otherwise the start has already run or movement is already locked, so the release clears
        // hold mode and ends the grapple immediately.
        holdMode = false;
        grapplingStop();
      }
    }

    if (locomotion.PreMovementDisabled)
    {
      locomotion.PreMovementDisabled = false;
    }

    if (locomotion.MovementDisabled)
    {
      locomotion.MovementDisabled = false;
    }
  }

  public override void UnapplyClassAbilityEffect()
  {
    base.UnapplyClassAbilityEffect();
    interactAbility = null;
  }

  public void ShootHeadProjectile()
  {
    // Each shot re-enters hold mode and forgets any earlier attachment. The projectile faces the
    // camera, each of its three outcome events is wired once, its flight limit comes from range,
    // and it is tied to the player's moving platform or, failing that, the main ship's top
    // platform.
    holdMode = true;
    attachedToValidSurface = false;
    ClientUltimateCharacterLocomotion locomotion = LocalPlayer.Instance.ClientUltimateCharacterLocomotion;
    Transform mainCameraTransform = locomotion.MainCameraTransform;

    Vector3 spawnForward = ProjectileSpawnPosition;

    Debug.DrawLine(mainCameraTransform.position, spawnForward, Color.red, 1);

    ActiveHeadProjectileInstance = Instantiate(headProjectilePrefab, spawnForward, ProjectileSpawnRotation);
    ActiveHeadProjectileInstance.controller = controller;
    ActiveHeadProjectileInstance.SetBehavior(
      transform.position,
      mainCameraTransform.rotation,
      projectileSpeed,
      LocalPlayer.Instance.ClientUltimateCharacterLocomotion.AverageMaxImpulse,
      Vector3.zero
    );
    ActiveHeadProjectileInstance.OnValidCollision.AddListenerOnce(OnProjectileAttachedToValidSurface);
    ActiveHeadProjectileInstance.OnInvalidCollision.AddListenerOnce(OnProjectileAttachedToInvalidSurface);
    ActiveHeadProjectileInstance.OnTimedOut.AddListenerOnce(OnProjectileTimedOut);
    ActiveHeadProjectileInstance.SetBehaviorForDuration(range.Value);
    ActiveHeadProjectileInstance.SetPlatform(LocalPlayer.Instance.IsAttachedToMovingSpacePlatform ? LocalPlayer.Instance.MovingActivePlatform : ShipData.Main.topSpacePlatform, true);

    OnProjectileSpawned?.Invoke();
  }

  public void ShootHeadProjectileFixedUpdate()
  {
    // FixedUpdate already checks for null, so this error fires only when the method is called
    // directly without a live projectile.
    if (ActiveHeadProjectileInstance == null)
    {
      $"Attempt to Fixed Update on Nonexistent Grapple Hook Projectile".ThrowError();
    }

    ActiveHeadProjectileInstance.ShootTick(CGNetworkManager.STATE_INTERPOLATION_TIME);
  }

  public override void FixedUpdate()
  {
    if (ActiveHeadProjectileInstance != null)
    {
      ShootHeadProjectileFixedUpdate();
    }
  }

  public void OnProjectileAttachedToValidSurface(Transform surfaceTransform, Vector3 surfaceLocalOffset)
  {
    attachedToValidSurface = true;
    StartAbility();
    // The ??= keeps an already pending start from being rescheduled. The delay is the round-trip
    // time minus 50, with a non-positive RTT treated as 0. For example, 120 ms gives 70, while an
    // RTT under 50 gives a negative value.
    grapplingStartHandle ??= Scheduler.Instance.ScheduleRepeatingEvent(nameof(EndGrapplingStart), EndGrapplingStart, (int)Mathf.Ceil((float)(Pun.RTTInMilliSeconds > 0 ? Pun.RTTInMilliSeconds : 0) - 50));
    // These collision and grounded listeners let the pull end early, through
    // OnCharacterCollisionWhileGrappling and OnGroundedWhileGrappling.
    LocalPlayer.Instance.ClientUltimateCharacterLocomotion.OnCharacterCollision.AddListenerOnce(OnCharacterCollisionWhileGrappling);
    LocalPlayer.Instance.ClientUltimateCharacterLocomotion.OnGroundedChangeListeners.Add(OnGroundedWhileGrappling);
  }

  public void EndGrapplingStart()
  {
    grapplingStartHandle = null;

    if (locomotion == null)
    {
      return;
    }

    grapplingStartHandle = null;
    // From here normal movement is disabled. A null grapplingStartHandle is also what lets
    // UpdatePosition apply the launch impulse on its next call.
    locomotion.MovementDisabled = true;
    locomotion.PreMovementDisabled = false;
    OnGrapplingStart?.Invoke();
  }

  public void OnCharacterCollisionWhileGrappling(RaycastHit collisionHit)
  {
    // An angle under 85 degrees between the hit normal and the struck object's up axis means a
    // mostly upward-facing surface. A floor at 0 degrees stops the grapple; a wall near 90 does
    // not.
    if (Vector3.Angle(collisionHit.normal, collisionHit.transform.up) < 85f)
    {
      grapplingStop();
    }
  }

  public void OnGroundedWhileGrappling(bool isGrounded)
  {
    // Landing ends the grapple only while movement is still enabled, which is before
    // EndGrapplingStart has locked it.
    if (isGrounded && !locomotion.MovementDisabled)
    {
      grapplingStop();
    }
  }

  public void OnProjectileAttachedToInvalidSurface(Vector3 collisionNormal)
  {
    attachedToValidSurface = false;

    //Cooldown player's ability if hook is attached to an invalid surface
    AbilityCooldown = cooldownWhenHookMiss;

    // Cancelling the pending start keeps EndGrapplingStart from locking movement after a miss.
    if (grapplingStartHandle != null)
    {
      grapplingStartHandle.Stop();
      grapplingStartHandle = null;
    }

    locomotion.MovementDisabled = false;
  }

  public void OnProjectileTimedOut(Vector3 collisionNormal)
  {
    attachedToValidSurface = false;
    locomotion.MovementDisabled = false;
    // Unlike a miss, a time-out sets no cooldown and ends the grapple at once.
    grapplingStop();
  }

  public void ProjectileTick(float timeOffset)
  {
    ActiveHeadProjectileInstance.IssuePull();

    // The footstep strength is the product of two values read from the projectile prefab, not from
    // the live instance.
    Character.ForceFootstep(controller.localPlayer.gameObject,headProjectilePrefab.multMaxIncrement * headProjectilePrefab.gravityVelocityMultiplierMax);
  }

  public override void UpdatePosition()
  {
    // This block runs once per grapple. After EndGrapplingStart has cleared the handle, while
    // gravity is still on, it turns gravity off and applies one impulse along the camera's forward
    // plus an upward push. Because gravity stays off afterwards, the block does not repeat.
    if (LocalPlayer.Instance != null && attachedToValidSurface && grapplingStartHandle == null && LocalPlayer.Instance.Rigidbody.IsGravityEnabled())
    {
      LocalPlayer.Instance.Rigidbody.DisableGravity();

      LocalPlayer.Instance.Rigidbody.AddLocalForce3D(UltimateCharacterController.MainCameraTransform.TransformDirection(Vector3.forward * characterGrappleAcceleration + Vector3.up * characterUpwardsPushWhenGrappleStart),ForceMode.Impulse);
    }

    if (!attachedToValidSurface)
    {
      return;
    }

    // With holdMode still set, the pull lasts at most timeToConsiderHold seconds after the press.
    // For example, with 0.5 and a press at t=10, the first update after t=10.5 stops it.
    if (Time.time - lastKeyPressTimestamp > timeToConsiderHold && holdMode)
    {
      grapplingStop();
      return;
    }

    ProjectileTick(ClientNetworkManager.ServerAuthCorrectionInterpolationTime);
  }
}
