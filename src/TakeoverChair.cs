/*
 * A seat claimed through Photon view ownership. When the clicker's hold completes, TrySitInChair
 * asks the view's controller to run RequestSitInChair, and the controller either rejects the
 * sender or transfers ownership to them. The ownership change arrives in OnOwnerChange, which
 * raises the chair's events. OnOwnerChange then calls the local hook when this client is the new
 * owner (taken) or the previous owner (freed), and the global hook otherwise. The local hooks
 * reset the player's carrier and call ActivateSeatAbilities; the global hooks track isUsing and
 * availability.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules;
using SYSALIN.StarSystem.Orbits;
using Gameplay.Carryables;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.UltimateCharacterController.ThirdPersonController.Character;
using Photon.Pun;
using UI;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public partial class TakeoverChair : ChairBase, IOnPhotonViewOwnerChange, IInRoomCallbacks, IAbilityActivator
{
    /// <summary>
    /// The value ExternalTakeoverBlock returns. BlockedWithReply sends TakeoverRejected to the
    /// requester; BlockedNoReply drops the request without an answer.
    /// </summary>
    public enum TakeoverRequestBlockage
    {
        BlockedWithReply,
        BlockedNoReply,
    }

    /// <summary>
    /// Reset in both local hooks. On a local free, it is reset only while GameManager.ExitingScene
    /// is false.
    /// </summary>
    public Carrier _playerCarryableCarrier;

    [SerializeField]
    public Transform seatedPoint;
    [SerializeField]
    public Transform unseatedPoint;
    public bool WorksWithJetpack;

    /// <summary>
    /// Filled by Reset with every PhotonView on this object and its children, this chair's own view
    /// included.
    /// </summary>
    public List<PhotonView> ConnectedPhotonViews = new();

    /// <summary>
    /// TurretChair overrides this with its turret ability.
    /// </summary>
    public virtual Type[] ActivatedAbilityTypes
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => new[] { typeof(SittingInChair) };
    }

    public string[] ActivatedCharacterStates
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => new[] { SYSALIN.Client.Player.CharacterState.SEATED };
    }

    public bool isUsing;
    /// <summary>
    /// Cleared at the start of every request and again on rejection.
    /// </summary>
    public bool takeoverRequested;
    /// <summary>
    /// Cleared at the start of every request.
    /// </summary>
    public bool aok;

    /// <summary>
    /// When set, it decides the outcome whenever a request for an owned seat would be rejected,
    /// replacing the default rejection reply.
    /// </summary>
    public Func<TakeoverRequestBlockage> ExternalTakeoverBlock;

    /// <summary>
    /// Receives the new owner, which is null when the seat is freed.
    /// </summary>
    public Action<Player> ChairOwnerChange;
    public Action ChairOccupied;
    public Action ChairFreed;
    public UnityEvent OnChairOccupied;
    public UnityEvent OnChairFreed;


    [NonSerialized] public Gameplay.SpacePlatforms.SpacePlatform Platform;

    public SYSALIN.Ship.Modules.CellModule Module;
    
    public override Transform SeatedPoint
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => seatedPoint;
    }

    public override Transform UnseatedPoint
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => unseatedPoint;
    }

    /// <summary>
    /// True after Awake. It becomes false when another client takes the seat or the chair is
    /// destroyed, and true again 0.5 s after a local free.
    /// </summary>
    public bool IsAvailable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        IsAvailable = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset()
    {
        // Unity calls Reset in the editor when the component is added or reset, so this list is
        // rebuilt only there.
        ConnectedPhotonViews = new(GetComponentsInChildren<PhotonView>());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        if (ResourceManagerHookups.IsQuitting)
            return;

        // Disabling raises ChairOccupied, clears isUsing and detaches the clicker, so a completed
        // hold no longer requests the seat.
        ChairOccupied?.Invoke();
        isUsing = false;

        if (Clicker != null)
        {
            Clicker.SetButtonState(false);
            // Matches the subscription in OnEnable, so repeated enable and disable cycles do not
            // stack handlers.
            Clicker.HoldCompleted -= TrySitInChair;
        }
        
        OnChairOccupied?.AddListenerOnce(delegate
        {
            FreeChairLocal();
        });
        
        OnChairFreed?.AddListenerOnce(delegate
        {
            FreeChairGlobal();
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (ResourceManagerHookups.IsQuitting)
            return;

        if (Clicker != null)
        {
            Clicker.SetButtonState(true);
            Clicker.HoldCompleted += TrySitInChair;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void TrySitInChair()
    {
        // The request goes to the view's controller (its owner, or the master for a free seat),
        // who alone may hand the view on.
        photonView.RPC("RequestSitInChair", photonView.Controller);
    }
    
    public override SYSALIN.Ship.Modules.CellModule ConnectedModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Module;
    }

    [PunRPC]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestSitInChair(PhotonMessageInfo info)
    {
        // Only the current controller may hand out the view. A call that reaches a client which is
        // no longer the controller is logged and dropped.
        if (photonView.AmController is false)
        {
            Debug.LogWarning("TakeoverChair: RequestSitInChair called on invalid photonview!");
            return;
        }

        Debug.Log($"TakeoverChair: RequestSitInChair called for {info.Sender}");

        takeoverRequested = false;
        aok = false;
        
        // Starts false. It becomes true when this chair has an orbiting-body parent and the sender
        // has an orbit node, unless that node targets this same body and its station id equals the
        // one stored in PlayerPrefs. For example, a sender at another body gives true; the same
        // body with a matching station id gives false.
        bool inSameOrigin = false;

        var orbitBody = GetComponentInParent<SYSALIN.StarSystem.Orbits.OrbitingCelestialBody>();
        if (orbitBody != null)
        {
            var cellSite = info.Sender.GetPlayerOrbitingCelestialBodyNode();
            if (cellSite != null)
            {
                inSameOrigin = true;
                
                if (orbitBody == cellSite.TargetOrbitingCelestialBody)
                {
                    string stationId = PlayerPrefs.GetString(SYSALIN.Network.PropertiesExtensions.StationPlayerPrefIdKey);
                    if (stationId == cellSite.InNetworkStationId)
                        inSameOrigin = false;
                }
            }
        }

        // A seat with no owner, or a sender whose inSameOrigin is true, falls through to the
        // ownership transfer. An owned seat with inSameOrigin false is rejected.
        if (photonView.Owner != null && !inSameOrigin)
        {
            if (ExternalTakeoverBlock != null)
            {
                Debug.Log("TakeoverChair: ExternalTakeoverBlock");

                switch (ExternalTakeoverBlock.Invoke())
                {
                    case TakeoverRequestBlockage.BlockedWithReply:
                        photonView.RPC(nameof(TakeoverRejected), info.Sender);
                        break;
                    case TakeoverRequestBlockage.BlockedNoReply:
                        break;
                }

                // Returns for both blockage values, so a blocked request never reaches the
                // transfer.
                return;
            }

            photonView.RPC(nameof(TakeoverRejected), info.Sender);
            return;
        }

        takeoverRequested = false;

        // IsUsing is false when this client owns the view or no one does, so in those cases the
        // flag is just set.
        if (!IsUsing())
            isUsing = true;
        else
            Debug.LogWarning("TakeoverChair: already using!");

        // Making the sender the owner is what seats them; the events follow from OnOwnerChange.
        photonView.TransferOwnership(info.Sender);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnOwnerChange(Player newOwner, Player previousOwner)
    {
        // A null newOwner means the seat was freed. The local/global choice uses the new owner
        // when the seat is taken and the previous owner when it is freed.
        ChairOwnerChange?.Invoke(newOwner);
        
        if (newOwner != null)
        {
            // Order: the C# action, the UnityEvent, RaiseChairTaken, then the local or global
            // hook.
            ChairOccupied?.Invoke();
            
            OnChairOccupied?.Invoke();
            RaiseChairTaken(this);
            
            if (newOwner.IsLocal)
            {
                OnChairTakenLocal();
            }
            else
            {
                OnChairTakenGlobal();
            }
        }
        else
        {
            ChairFreed?.Invoke();
            
            OnChairFreed?.Invoke();
            RaiseChairFreed(this);
            
            if (previousOwner is { IsLocal: true })
            {
                OnChairFreedLocal();
            }
            else
            {
                OnChairFreedGlobal();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsUsing()
    {
        // True only when a different client owns the view. It is false for a free seat or one this
        // client owns.
        return photonView.IsMine is false && photonView.Owner != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void TakeoverRejected()
    {
        Debug.LogWarning("TakeoverChair: Takeover rejected!");
        takeoverRequested = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnChairTakenGlobal()
    {
        isUsing = true;
        IsAvailable = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnChairFreedGlobal()
    {
        isUsing = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnChairFreedLocal()
    {
        if (!IsAvailable)
        {
            // Restored on a 0.5 s delay, so the seat stays unavailable for half a second after the
            // local player leaves.
            MonoSingleton<CoroutineHelper>.Instance.WaitForSeconds(0.5f, delegate
            {
                IsAvailable = true;
            });
        }
        
        if (!GameManager.ExitingScene)
        {
            _playerCarryableCarrier.ResetToBaseValues();
        }
        else
        {
            Debug.Log("[TakeoverChair] Skipping ResetToBaseValues on exit");
        }

        ActivateSeatAbilities(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnChairTakenLocal()
    {
        _playerCarryableCarrier.ResetToBaseValues();
        // Drops any carried item, so the player holds nothing while seated.
        _playerCarryableCarrier.ActiveCarryable = null;
        ActivateSeatAbilities(true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        IsAvailable = false;
        // Cleared so no listener runs after destruction.
        ChairOccupied = null;
        ChairFreed = null;
    }

    /// <summary>
    /// This handler and the ones below are empty implementations of IInRoomCallbacks; the chair
    /// reacts to no room events.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPlayerEnteredRoom(Player newPlayer)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPlayerLeftRoom(Player otherPlayer)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMasterClientSwitched(Player newMasterClient)
    {
    }
}
