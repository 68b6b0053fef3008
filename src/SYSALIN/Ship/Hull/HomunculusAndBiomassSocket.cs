/*
 * Runs in one of two modes: dispensing a homunculus into the socket, or taking biomass. An
 * auto-dispense flag is turned off when a carryable arrives or the parent ship's clone tube exits,
 * and turned back on when a carryable is removed in dispense mode while the handler is open. The
 * master client spawns the homunculus. The mode byte is added to the Photon stream during
 * carryable transitions.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using SYSALIN.Utils;
using Gameplay.Ship;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Serialization;
using SYSALIN.Client.Ship;
using SYSALIN.Game.Player;
using Gameplay.Carryables;
using ResourceAssets;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull {
  public partial class HomunculusAndBiomassSocket : CarryablesSocket {
    public enum SocketMode : byte {
      HomunculusDispenseMode = 0,
      BiomassInletMode = 1
    }
    
    [SerializeField]
    public UnityEvent OnDispensed;
    [SerializeField]
    public UnityEvent OnRetrieved;
    [SerializeField]
    public UnityEvent OnBiomassDeposit;

    [SerializeField]
    public float homunculusSpawnDelay = 5;

    [SerializeField, FormerlySerializedAs("homunculusRef")]
    public CsObjectReference homunculusCriteria;
    [SerializeField]
    public CsObjectReference biomasRef;
    
    public SocketMode _socketMode = SocketMode.HomunculusDispenseMode;

    public AutoUnsubscribeCollection _cloneTubeExitEvent;
    public bool _allowAutoDispense = true;

    public PlayerControlledShip parentShip;
    
    public override void Awake() {
      base.Awake();
      parentShip = GetComponentInParent<PlayerControlledShip>();
      if (parentShip) {
        // The clone tube exit listener exists only when the socket sits under a
        // PlayerControlledShip. OnDestroy disposes the collection and sets it to null.
        _cloneTubeExitEvent = AutoUnsubscribeCollection.Obtain(this);
        PunExtension.Listen<PlayerControlledShip, CloneTube>(_cloneTubeExitEvent, parentShip, EventType.CloneExitEvent, OnCloneTubeOpenEvent);
      }
    }

    public override void Start() {
      base.Start();
      // Existing note: with Self ownership, the first payload does not need a second player.
      CarryablesSocketActor.ownershipOperations = CarryablesSocketActor.OwnershipOperations.Self; // otherwise first payload requires another player to make a social contact
      OnAcquireCarryable += OnAcquiredCarryable;
      OnRemoveCarryable += OnCarryableRemoved;
    }    

    public override void OnDestroy() {
      base.OnDestroy();
      OnRemoveCarryable -= OnCarryableRemoved;
      _cloneTubeExitEvent?.Dispose();
      _cloneTubeExitEvent = null;
    }       

    public void OnCloneTubeOpenEvent() {      
      StopAutoDispense();
      // A clone tube exit empties a full socket as well as stopping auto-dispense.
      if(IsFull)
        _carrier.ClearCarryable();
    }

    public void OnAcquiredCarryable(ICarrier a, CarryableObject carryable, ICarrier __) {
      StopAutoDispense();
    }

    public void OnCarryableRemoved(ICarrier a, CarryableObject carryable) {
      // Auto-dispense comes back only in dispense mode while the handler is open. Removals in
      // biomass mode, or while closed, leave the flag unchanged.
      if(_socketMode == SocketMode.HomunculusDispenseMode && !CarryableHandler.Closed)
        _allowAutoDispense = true;
    }

    public void StopAutoDispense() {
      _allowAutoDispense = false;
    }
    
    /// <summary>
    /// The master spawns a homunculus of the criteria's kind into the empty socket.
    /// </summary>
    public void DispenseHomunculusNow() {
      // Spawns only on the master client, with an empty socket in dispense mode and a criteria
      // reference present. If the spawned object is not a CarryableObject, nothing is inserted.
      if (PhotonNetwork.IsMasterClient && !IsFull && _socketMode == SocketMode.HomunculusDispenseMode && homunculusCriteria?.orbitObjectRef != null) {
        var homunculus = SYSALIN.Game.Scenarios.SpawnUtils.SpawnCarryable(homunculusCriteria.orbitObjectRef.guid, transform.position, transform.rotation) as CarryableObject;
        if (homunculus != null)
          InsertImmediate(homunculus, true);
      }
      // OnDispensed fires on every call, even when no homunculus was spawned.
      OnDispensed?.Invoke();
    }

    public void SwitchToBiomassSocket() {
      _socketMode = SocketMode.BiomassInletMode;
      // The criteria Id is taken from the biomass reference, and any payload is cleared.
      homunculusCriteria.Id = biomasRef.Id;
      CarryableHandler.ClearPayload();
    }

    public void SwitchToHomunculusSocket() {
      // Only two combinations act: unrestricted and empty re-enables auto-dispense, and restricted
      // and full clears the payload. Every other combination only switches the mode.
      switch (CarryableHandler.ReferenceSocket.UseRestricted) {
        case false when !IsFull:
          _allowAutoDispense = true;
          break;
        case true when IsFull:
          CarryableHandler.ClearPayload();
          break;
      }

      _socketMode = SocketMode.HomunculusDispenseMode;
      homunculusCriteria.Id = 9;
    }

    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
      base.OnPhotonSerializeView(stream, info);
      
      if (!_carrier.IsCarryableTransitioning)
        return;
      
      if (stream.IsWriting) {
        // Byte 1 means biomass, and any other value means dispense. This is written after the base
        // class's percentage, so the reader must receive the values in the same order.
        byte socketModeByte = _socketMode switch {
          SocketMode.BiomassInletMode => 1,
          _ => 0,
        };
        stream.SendNext(socketModeByte);
      } else {
        var socketModeByte = (byte)stream.ReceiveNext();
        
        _socketMode = socketModeByte switch {
          1 => SocketMode.BiomassInletMode,
          _ => SocketMode.HomunculusDispenseMode,
        };
      }
    }
  }
}
