/*
 * Holds at most one carryable for a ship module through a Carrier, which does the actual storing.
 * Insert, release and eject requests go to the carrier's handler, and the carrier's acquire and
 * remove events are re-raised through this socket's own events, which Start wires up. SetState
 * keeps the socket state and notifies listeners, and the socket is put out of service when the
 * ship enters the void (for flagged sockets) or enters a large sector. Over Photon it sends the
 * carrier's transition percentage and clears hover entries for players who leave the room. Static
 * events announce each socket when it wakes and when it is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using SYSALIN.Utils;
using SYSALIN.Client.Utils;
using SYSALIN.Client.Ship.Interactions;
using ExitGames.Client.Photon;
using Gameplay.Carryables;
using Gameplay.Utilities;
using RSG;
using Photon.Pun;
using Gameplay.SpacePlatforms;
using Gameplay.Ship.VoidJump;
using Photon.Realtime;

namespace SYSALIN.Ship.Hull {
  public partial class CarryablesSocket : OrbitObject, ICarryablesSocket, ICarrier, ICarrierComponent, IInRoomCallbacks, IOnPhotonViewOwnerChange {
    /// <summary>
    /// Players currently hovering this socket. Because it is a set, adding the same player twice
    /// keeps one entry, and OnPlayerLeftRoom removes every entry whose view owner has left.
    /// </summary>
    public readonly ISet<SYSALIN.Game.Player.Player> _playersHovering = new HashSet<SYSALIN.Game.Player.Player>();

    /// <summary>
    /// Raised from Awake and OnDestroy for every socket instance, including subclasses, so a
    /// registry can track all sockets without finding them itself.
    /// </summary>
    public static Action<CarryablesSocket> OnSocketAdded;
    public static Action<CarryablesSocket> OnSocketRemoved;

    /// <summary>
    /// Backing delegate for the OnRemoveCarryable event; only OnRemoveCarryablePassthrough invokes
    /// it.
    /// </summary>
    Action<ICarrier, CarryableObject> OnRemoveCarryableBack;

    private Action<CarryablesSocket, SocketState> OnSocketStateChangedBack;
    private Action<ICarrier, CarryableObject, ICarrier> OnAcquireCarryableBack;

    public Action<Player> _ownerChange;
    public Action<Player> OwnerChange { get => _ownerChange; set => _ownerChange = value; }

    public Carrier _carrier;
    public CellModule _module;

    /// <summary>
    /// Written only on the receiving side of OnPhotonSerializeView, and only while the carrier
    /// reports a transition.
    /// </summary>
    public float _transitionPercentage = 0f;

    public Transform _carryableStoreTransform;
    public CsObjectReference accepted;
    public CsObjectReference[] rejectedList;

    public bool NoHighlightWithPlayerCarryable;
    //If we have our own mesh on the carryable than we do not need the marker to the clone that generates on the prefab.
    public bool NoMarkerOnCarryable;

    // Useful for weapon sockets that only allow usage outside the void
    public bool ClosedWhileInVoid;
    /// <summary>
    /// Set by PlayerShipEnteredVoid when ClosedWhileInVoid closes the socket; nothing in this class
    /// resets it.
    /// </summary>
    public bool closedBecauseInVoid;

    // Generally the logic for remote logic or removing equipment after closing shipyard
    public bool DoNotPreserve;

    public CarryablesSocketActor _carryablesSocketActor;
    public CarryablesSocketActor CarryablesSocketActor { get => _carryablesSocketActor; set => _carryablesSocketActor = value; }
    public SocketState _currentState;
    public SocketState CurrentState { get => _currentState; set => _currentState = value; }
    public bool isInput;
    public bool isOutput;
    public bool IsInput { get => isInput; set => isInput = value; }
    public bool IsOutput { get => isOutput; set => isOutput = value; }
    public bool IsFull { get => Payload != null; }
    public SocketClearOperation customSocketClearOperation = null;
    public CellModule Module => _module;
    public CarryableObject Payload => _carrier.Carryable;
    public CarryableObject NetworkedPayload => Payload;
    /// <summary>
    /// A null Ship makes the lifted comparison false, so a socket with no ship counts as not in
    /// space.
    /// </summary>
    public bool IsInSpace => Ship?.CurrentState == PlayerControlledShipState.Void;
    public PlayerControlledShip Ship => _module.Ship;

    // Manual caching is necessary due to platform type
    // changing while OnDisable is still in effect and stuff.
    public bool _platformSet = false;
    public SpacePlatform _cachedPlatform = null;
    /// <summary>
    /// A platform found through StatCollectionParent or parentObject is cached, and later calls
    /// return it without searching again. When neither finds one, the void fallback is stored but
    /// _platformSet stays false, so the next call searches the hierarchy again before using the
    /// fallback.
    /// </summary>
    public SpacePlatform Platform {
      get {
        if (_platformSet) return _cachedPlatform;

        SpacePlatform result = null;

        if (StatCollectionParent != null)
          result = StatCollectionParent.GetClosestInHierarchy<SpacePlatform>();

        if (result == null)
          result = parentObject?.GetClosestInHierarchy<SpacePlatform>();

        if (result != null) {
          _cachedPlatform = result;
          _platformSet = true;
        } else {
          _cachedPlatform = PlatformPatch.GetVoidFixedPlatform(this);
        }

        return _cachedPlatform;
      }
    }

    // Force platform lookup in order to get the client facing platform
    // in cases where the lookup may be different from the server facing one,
    // such as for the Relic Socket
    public SpacePlatform ZonedPlatform {
      // Always searches the hierarchy, and a hit overwrites the same cache that Platform reads.
      // With no hit it returns whatever is cached, which may be null or the void fallback.
      get {
        SpacePlatform result = null;

        if (StatCollectionParent != null)
          result = StatCollectionParent.GetClosestInHierarchy<SpacePlatform>();

        if (result == null)
          result = parentObject != null ? parentObject.GetClosestInHierarchy<SpacePlatform>() : null;

        if (result != null) {
          _cachedPlatform = result;
          _platformSet = true;
        } else {
          result = _cachedPlatform;
        }

        return result;
      }
    }

    public VoidJumpSystem voidJumpSystem;
    public OrbitObject StatCollectionParent;

    public CarrierCarryableHandler CarryableHandler { get =>  _carrier.CarryableHandler; }

    /// <summary>
    /// Explicit accessors keep the delegate private, so outside code can subscribe but only this
    /// class can raise it.
    /// </summary>
    public event Action<ICarrier, CarryableObject> OnRemoveCarryable {
      add => OnRemoveCarryableBack += value;
      remove => OnRemoveCarryableBack -= value;
    }

    public event Action<CarryablesSocket, SocketState> OnSocketStateChanged {
      add => OnSocketStateChangedBack += value;
      remove => OnSocketStateChangedBack -= value;
    }

    public event Action<ICarrier, CarryableObject, ICarrier> OnAcquireCarryable {
      add => OnAcquireCarryableBack += value;
      remove => OnAcquireCarryableBack -= value;
    }

    public RSG.Promise carryableInsertPromise = null;
    public RSG.Promise carryableReleasePromise = null;
    public RSG.Promise carryableEjectPromise = null;
    public RSG.IPromise TryInsertCarryable(CarryableObject carryable) {
      return CarryableHandler.TryInsertCarryable(carryable);
    }

    public RSG.IPromise TryReleaseCarryable() {
      return CarryableHandler.TryReleaseCarryable();
    }

    public RSG.IPromise TryEjectCarryable(Vector3 velocity) {
      return CarryableHandler.TryEjectCarryable(velocity);
    }

    public override void Awake() {
      base.Awake();

      // Alert the world that we exist!
      OnSocketAdded?.Invoke(this);
    }

    public override void Start() {
      base.Start();

      // Subscriptions happen only when a void jump system is assigned. OnDestroy removes them
      // under the same checks.
      if (voidJumpSystem) {
        voidJumpSystem.OnPlayerEnteredVoid += PlayerShipEnteredVoid;

        if (voidJumpSystem.shipHatch.ReferenceObject) {
          voidJumpSystem.shipHatch.ReferenceObject.OnSectorEnterAction += OnPlayerShipSectorEnter;
        }
      }

      // The carrier reports back to this socket as owner, and its events are re-raised through the
      // passthrough methods to subscribers of this socket.
      _carrier.Owner = this;
      _carrier.OnRemoveCarryable += OnRemoveCarryablePassthrough;
      _carrier.OnAcquireCarryable += OnAcquireCarryablePassthrough;

      var playerShip = transform.GetComponentInParent<PlayerControlledShip>();
      // Reparenting the store transform to the ship makes stored carryables follow the ship's
      // transform instead of the socket's.
      if (playerShip != null)
        _carryableStoreTransform.SetParent(playerShip.transform);
    }

    public void OnPlayerShipSectorEnter(GameSessionSector sector) {
      //Setting around 15 gravity as the upper limit of how big a platform can get.
      if (sector.SectorRadius > 15) {
        // For example, a sector radius of 20 puts the socket out of service, while 15 leaves the
        // state unchanged. Nothing in this method restores service.
        SetState(SocketState.OutOfService);
      }
    }

    public void PlayerShipEnteredVoid() {
      if (ClosedWhileInVoid) {
        closedBecauseInVoid = true;
        // The local state is set first, then OutOfService is pushed to the clients through the
        // actor.
        SetState(SocketState.OutOfService);
        CarryablesSocketActor.UpdateStateOnClients(CarryablesSocketActor.owner, SocketState.OutOfService, false);
      }
    }

    public override void OnEnable() {
      base.OnEnable();

      // Stat update registration happens only in play mode, so enabling or disabling in the editor
      // does not touch it.
      if (Application.isPlaying) {
        RegisterForUseStatUpdates();
      }
    }

    public override void OnDisable() {
      base.OnDisable();

      if (Application.isPlaying) {
        UnregisterForUseStatUpdates();
      }
    }

    public override void OnDestroy() {
      // Teardown order: stop the expiry timer, tear down the base, unhook void and sector events,
      // drop any player focus, release the object, and finally announce removal.
      StopExpiryTimer();
      base.OnDestroy();

      if (voidJumpSystem) {
        voidJumpSystem.OnPlayerEnteredVoid -= PlayerShipEnteredVoid;

        if (voidJumpSystem.shipHatch.ReferenceObject) {
          voidJumpSystem.shipHatch.ReferenceObject.OnSectorEnterAction -= OnPlayerShipSectorEnter;
        }
      }

      CarryablesSocketActor.Focus?.OnPlayerLostFocus();
      VoltronUtils.Release(gameObject);

      OnSocketRemoved?.Invoke(this);
    }

    // Force a state.  Bypass UseRestricted and other things.
    public void SetState(SocketState state) {
      // Repeating the current state raises no event, so listeners see only real transitions.
      if (CurrentState != state) {
        CurrentState = state;
        OnSocketStateChangedBack?.Invoke(this, state);
      }
    }

    public void SetUseExternalSocketClear(float preDestroyTimer, float postDestroyTimer, Action preClearCallback, Action postClearCallback, Action endCallback) {
      // Sets up two timed phases. The carryable is cleared after preDestroyTimer, then an expiry
      // timer of postDestroyTimer runs postClearCallback and endCallback. The lambdas use
      // null-conditional invoke, so any callback may be null.
      SetCarryableClear(preDestroyTimer, CarryableDestroyOnClearChange, preClearCallback);
      CarryableRemovalCallback = preClearCallback;

      StartExpiryTimer(
        postDestroyTimer, 
        0, 
        Enums.CarryableProgressType.TimeRemaining,
        () => postClearCallback?.Invoke(),
        () => endCallback?.Invoke());
    }

    public void RunDestroyCarryableSynced() {
      // The order matters: the clear hook runs before the carryable is destroyed, the UI is
      // refreshed after the slot is empty, and the actor is marked unsynced before the processing
      // completion runs.
      CarryableOnClear();
      DestroyStoredCarryable();
      RpcSetSocketUIAfterCarryableClear();
      CarryablesSocketActor.synced = false;
      OnProcessingTimerCompleted();
    }

    // fwd into CarryableHandler
    public void OnOwnerChange(Player newOwner, Player previousOwner) => CarryableHandler.OnOwnerChange(newOwner, previousOwner);

    public void DestroyStoredCarryable() {
        // With no carryable the Destroy call is skipped, but the carrier is still cleared.
        _carrier.Carryable?.Destroy();
        _carrier.ClearCarryable();
    }

    public void EjectCarryable(Vector3 velocity) {
        // The payload is captured before StartEject so its flags can be reset and its container
        // guid reported after the carrier begins ejecting.
        var payload = _carrier.Carryable;
        _carrier.StartEject(velocity, Enums.CarryableEjectMethod.JumpIntoSocket);
        payload.IsPlacementProcessing = false;
        payload.Carrier = null;
        payload.IsPlaced = true;
        OnObjectEjected.Invoke(payload.ContainerGuid);
    }

    public void ReleaseCarryable() {
        var payload = _carrier.Carryable;
        // Resets the same placement flags as EjectCarryable, but does not eject and raises no
        // event. A carryable must be held here.
        payload.IsPlacementProcessing = false;
        payload.Carrier = null;
        payload.IsPlaced = true;
    }

    /// <summary>
    /// The whitelist is checked first. When accepted is set (a comparison other than None),
    /// anything it does not match is refused before rejectedList is read.
    /// </summary>
    public virtual bool DoesAccept(CarryableObject carryable) {
      // Always reject non if whitelist is set
      if (accepted != null && accepted.compareMethod != CsObjectReference.Comparison.None && !accepted.Matches(carryable))
        return false;

      // Any non-null rejectedList entry that matches refuses the carryable. A null list, or a list
      // with no match, accepts it. For example, an accepted reference with comparison None is
      // skipped above, so only this list decides.
      if (rejectedList != null) {
        foreach (var rejected in rejectedList) {
          if (rejected != null && rejected.Matches(carryable))
            return false;
        }
      }

      return true;
    }

    public void OnMasterClientSwitched(Player newMasterClient) {
      // After the master client changes, the focus container is reset and the state is rebuilt
      // from occupancy: occupied sockets are forced to Full and client expiry timers are turned
      // on; empty sockets have them turned off.
      CarryablesSocketActor.focusContainer.ResetContainer();
      if (CarryableHandler.ReferenceSocket.IsOccupied) {
        CarryableHandler.ReferenceSocket.SetState(SocketState.Full);
        CarryablesSocketActor.ManageClientsExpiryTimer(true);
      } else {
        CarryablesSocketActor.ManageClientsExpiryTimer(false);
      }
    }

    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
      base.OnPhotonSerializeView(stream, info);

      // Each side checks its own transition flag, so the stream carries the percentage only while
      // both sides agree. Subclasses append their data after this.
      if (!_carrier.IsCarryableTransitioning) return;

      if (stream.IsWriting) {
        stream.SendNext(_carrier.CarryableTransitionPercentage);
      } else {
        _transitionPercentage = (float)stream.ReceiveNext();
      }
    }

    public void OnPlayerEnteredRoom(Player newPlayer) { }

    public void OnPlayerLeftRoom(Player otherPlayer) {
      // ToList takes a snapshot so that removing entries does not change the set while it is being
      // enumerated.
      foreach (var hovering in _playersHovering.Where(p => p.photonView.Owner.Equals(otherPlayer)).ToList()) {
        _playersHovering.Remove(hovering);
      }
    }

    public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps) { }

    public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged) { }

    public void SetPayload(CarryableObject payload) {
      _carrier.SetCarryable(payload);
    }

    public void ClearPayload() {
      _carrier.ClearCarryable();
    }

    public bool CanInsert(CarryableObject payload) => _carrier.CanInsert(payload);
    public bool CanRetrieve() => _carrier.CanRetrieve();

    public void OnAcquireCarryablePassthrough(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier) {
      OnAcquireCarryableBack?.Invoke(carrier, carryable, previousCarrier);
    }

    public void OnRemoveCarryablePassthrough(ICarrier carrier, CarryableObject carryable) {
      OnRemoveCarryableBack?.Invoke(carrier, carryable);
    }

    /// <summary>
    /// <para>CarryablesSocket can never already be inside a <see cref="Carrier"/>.</para>
    /// <para>Returning self is necessary for <see cref="CompositeWeaponAttachment"/></para>
    /// </summary>
    public ICarrierComponent GetCarrier() {
      return this;
    }

    public Transform CarryableStoreTransform => _carryableStoreTransform;
  }
}
