/*
 * On the owning client, each update this repair ability finds carryables on the ground within
 * range and adds their ResourceContainer to ResourceContainersBeingRecharged. It then fills every
 * listed container at a fixed rate up to its maximum. Each container's start and stop of
 * recharging is announced through two actions; while the effect is applied, these start and stop a
 * repair minigame for that container. Each completed minigame lengthens the ability unless a
 * capstone is slotted. RemoteFixedUpdate only prunes full or destroyed containers from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using Gameplay.Utilities;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class ChannelRepairInstinct : FiniteDurationClassAbility, ISyncAbility
{
  public const string CAPSTONE_STATE = "ChannelRepairInstinctCapstone";

  public ModifiableFloat DistanceRechargeCarryablesSuperior;
  public ModifiableFloat RechargeAmountPerSecCarryablesSuperior;
  public ModifiableFloat DurationIncreasePerMinigameSuperior;
  public bool ShouldApplySuperiorEffectToAlreadyFilled = true;
  public float currentUsageDurationAddition;
  public StatMod repairMod;
  public List<CarryableObject> alreadyTriedToRechargeCarryables = new List<CarryableObject>();

  [NonSerialized]
  public List<ResourceContainer> ResourceContainersBeingRecharged = new(30);

  public Action<ResourceContainer> OnResourceContainerStartedRecharge;
  public Action<ResourceContainer> OnResourceContainerStoppedRecharge;

  public bool ShouldWrite
  {
    get
    {
      // True only when the object has an IPhotonViewable that is owned locally. Without one, the
      // object behaves as a remote copy.
      IPhotonViewable photonViewable = GetComponent<IPhotonViewable>();
      return photonViewable != null && photonViewable.IsMine;
    }
  }

  public override float ResolvedTimeDuration
  {
    get
    {
      // A slotted capstone replaces the duration outright, so minigame bonuses have no effect.
      // Otherwise each completed minigame adds DurationIncreasePerMinigameSuperior; for example,
      // base 10 with two completions at 2.5 gives 15.
      if (GetComponent<ClassAbility>().SlottedCapstone == true)
      {
        return BalanceData.CapstoneChannelRepairInstinctDuration;
      }

      return base.ResolvedTimeDuration + currentUsageDurationAddition;
    }
  }

  public override void Awake()
  {
    base.Awake();

    synchronization = controller.GetComponentInChildren<PhotonView>();
  }

  public override void Start()
  {
    base.Start();

    lineOfSightAssitance = BalanceData.RepairInstinctLOSAssist;
  }

  public override void OnDestroy()
  {
    // Unapply runs first, removing the minigame handlers and the capstone audio state before the
    // base teardown.
    UnapplyClassAbilityEffect();
    base.OnDestroy();
  }

  public void OnMinigameComplete()
  {
    currentUsageDurationAddition += DurationIncreasePerMinigameSuperior;
    LocalPlayer.Instance.PlayerCharacterImpact.MinigameCompleteImpactFX.PLAY();
  }

  public override void UpdatePosition()
  {
    this.ApplyStateAudio(CAPSTONE_STATE, IsActive && GetComponent<ClassAbility>().SlottedCapstone);
    // The grace period covers 0.6 seconds after graceTimeStart and suppresses pruning in
    // TryRemoveResourceContainersNoLongerBeingRecharged.
    IsInGracePeriod = Time.time - graceTimeStart < 0.6f;

    if (!ShouldWrite)
    {
      RemoteUpdate();
      return;
    }

    TryRechargeCarryables();
    // Iterates over a copy, so handlers that change the list during the loop do not break the
    // enumeration.
    foreach (ResourceContainer resource in ResourceContainersBeingRecharged.ToArray())
    {
      // The fill is frame-rate independent and clamped. For example, a rate of 5 at 0.02 s per
      // frame adds 0.1, and a container at 9.95 of 10 stops at 10.
      resource.Amount = Mathf.Min(resource.Amount + RechargeAmountPerSecCarryablesSuperior * Time.deltaTime, resource.MaxAmount);
    }
  }

  public void RemoteUpdate()
  {
    if (!IsActive)
    {
      return;
    }
  }

  public void RemoteFixedUpdate()
  {
    if (!IsActive)
    {
      return;
    }

    TryRemoveResourceContainersNoLongerBeingRecharged();
  }

  public void TryRechargeCarryables()
  {
    ShipData cgShip = ShipData.Main;
    if (cgShip == null)
    {
      return;
    }

    // A snapshot array is walked, so changes to the ship's collection during the loop do not
    // affect it.
    CarryableObject[] objects = cgShip.Carryables.ToArray();

    int lengthOfAttract = objects.Length;
    if (lengthOfAttract == 0)
    {
      return;
    }

    for (int i = 0; i < lengthOfAttract; i++)
    {
      TryRecharge(objects[i]);
    }
  }

  public void TryRecharge(CarryableObject carryable)
  {
    if (carryable == null)
    {
      return;
    }

    CarryableObject.CarryableState carryableState = carryable.State;

    if (carryableState != CarryableObject.CarryableState.OnGround)
    {
      return;
    }

    alreadyTriedToRechargeCarryables.Add(carryable);

    if (CoreUtils.DistancePointColliderExtremity(LocalPlayer.Instance.Center.position, carryable.merged) >
        DistanceRechargeCarryablesSuperior)
    {
      return;
    }

    ResourceContainer resource = carryable.GetComponent<ResourceContainer>();
    if (resource == null)
    {
      return;
    }

    // A carryable the local player is holding is never recharged.
    if (controller.localPlayer.CarryableInteract
     .Carrying == carryable)
    {
      return;
    }

    // Local function capturing this carryable and its container. It does nothing once the
    // carryable is destroyed; otherwise it removes the container, announces the stop and resets
    // its top-up progress.
    void OnFull()
    {
      if (!carryable)
      {
        return;
      }

      if (ResourceContainersBeingRecharged.Contains(resource))
      {
        OnResourceContainerStoppedRecharge?.Invoke(resource);
        ResourceContainersBeingRecharged.Remove(resource);
        resource.TopUpOverTimeProgress = 0;
      }
    }

    void AddResource()
    {
      // The Contains check makes repeated calls for the same container do nothing, so the start
      // event and the hand interaction fire once per recharge.
      if (!ResourceContainersBeingRecharged.Contains(resource))
      {
        OnResourceContainerStartedRecharge?.Invoke(resource);
        ResourceContainersBeingRecharged.Add(resource);

        LocalPlayer.Instance.FirstPersonHandsPlayer.TriggerInteract();
      }
    }

    carryable.OnReachedFullCharge -= OnFull;
    AddResource();
    carryable.OnReachedFullCharge += OnFull;
  }

  public void TryRemoveResourceContainersNoLongerBeingRecharged()
  {
    // Pruning is skipped during the grace period, while an enemy sensor sees the local player, or
    // when nothing is being recharged.
    if (IsInGracePeriod)
    {
      return;
    }

    if (EnemySensor.IsTargetInSight(LocalPlayer.Instance.transform))
    {
      return;
    }

    if (ResourceContainersBeingRecharged.Count <= 0)
    {
      return;
    }

    // Null entries and containers at or above their maximum are collected first and removed
    // afterwards, because the list can't be changed while Where enumerates it.
    List<ResourceContainer> toRemove = ResourceContainersBeingRecharged.Where(x => x == null || x.Amount >= x.MaxAmount)
     .ToList();

    foreach (ResourceContainer resourceContainer in toRemove)
    {
      OnResourceContainerStoppedRecharge?.Invoke(resourceContainer);
      ResourceContainersBeingRecharged.Remove(resourceContainer);
    }
  }

  public override void ApplyClassAbilityEffect()
  {
    // The minigame bonus is reset before base Apply, so each use starts from the base duration.
    currentUsageDurationAddition = 0;
    base.ApplyClassAbilityEffect();

    this.ApplyStateAudio(CAPSTONE_STATE, GetComponent<ClassAbility>().SlottedCapstone);

    repairMod = PlayerStatManager.RepairPerSecond.AddStatMod(repairMod);
    // The handlers added on Apply are removed again in Unapply.
    OnResourceContainerStartedRecharge += StartMinigameForContainer;
    OnResourceContainerStoppedRecharge += StopMinigameForContainer;
  }

  public override void UnapplyClassAbilityEffect()
  {
    base.UnapplyClassAbilityEffect();

    OnResourceContainerStartedRecharge -= StartMinigameForContainer;
    OnResourceContainerStoppedRecharge -= StopMinigameForContainer;
    this.ApplyStateAudio(CAPSTONE_STATE, false);
  }

  private void StartMinigameForContainer(ResourceContainer x)
  {
    MinigameRepair.Instance.StartRepairMinigameTransportable(x.merged.gameObject);
  }

  private void StopMinigameForContainer(ResourceContainer x)
  {
    // Returns quietly when the minigame singleton or the container has already been destroyed.
    if (!MinigameRepair.Instance || !x)
    {
      return;
    }

    MinigameRepair.Instance.StopIfCurrentMinigameIfObject(x.gameObject);
  }

  public void WriteData(PhotonStream stream)
  {
  }

  public void ReadData(PhotonStream stream)
  {
  }

  bool ISyncAbility.IsActive => IsActive;
}
