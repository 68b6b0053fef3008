using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using FMODUnity;
using Opsive.Shared.Events;
using Photon.Pun;
using Photon.Realtime;
using Sirenix.OdinInspector;
using UI;
using UnityEngine;
using UnityEngine.Events;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.Demo;
using Opsive.UltimateCharacterController.Events;
using SYSALIN.Ship.Modules;
using SYSALIN.Network;
using Opsive.UltimateCharacterController.Traits;
using Gameplay.Carryables;
using UI.LoadoutTerminal;
using SYSALIN.Game.Player;
using Cinemachine;
using Opsive.UltimateCharacterController.ThirdPersonController.Character;
using Opsive.UltimateCharacterController.ThirdPersonController.Character.MovementTypes;

public partial class CloneTube : MonoBehaviourPun, IAbilityActivator, IPunObservable
{
        public enum FxEvents : short
    {
        OccupiedStart,
        OccupiedEnded,
        HealingStart,
        HealingEnded,
        HealingTickFast,
        HealingTickSlow,
        BiomassDepletion,
        HealingSuccessful,
        BiomassAddedDuringSlowHealing
    }

    public Type[] ActivatedAbilityTypes => new Type[1] { typeof(CloneTubeAbility) };

    public string[] ActivatedCharacterStates => new[] { "Custom Melee", "Jumping" };

    public bool InstantAbilityActivation => true;

    [NonSerialized]
    public int Index;

    public readonly CloneTubeState[] CloneTubeHatchStates = new CloneTubeState[3] {
        new CloneTubeOpenAvailable(), 
        new CloneTubeOpenUnavailable(), new CloneTubeHealing() };

    public CloneTubeState _currentState;

    public Carrier _playerCarryableCarrier;

    public HoldClickerInteractable entryButton;
    public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners = new();
    public SYSALIN.Game.Player.Player _occupant;

    public bool IsDoorOpen;

    public Transform SpawnPosition;

    public Transform ExitPosition;

    [NonSerialized]
    public CloneTubeModule CloneTubeModule;

    public bool _playerShipDestroyed;

    public CloneHatchAnimationController cloneHatchAnimationController;
    
    public UnityEvent onLocalPlayerSpawned;

    public UnityEvent onOccupiedStart;

    public UnityEvent onOccupiedEnded;

    public UnityEvent onHealingStart;

    public UnityEvent onHealingEnded;

    public UnityEvent onHealingTickFast;

    public UnityEvent onHealingTickSlow;
    
    public UnityEvent onBiomassDepletion;

    public UnityEvent onHealingSuccessful;

    public UnityEvent onBiomassAddedDuringHealing;

    public CloneTubeState StateOpenAvailable => CloneTubeHatchStates[0];

    public CloneTubeState StateOpenUnavailable => CloneTubeHatchStates[1];

    public CloneTubeState StateHealing => CloneTubeHatchStates[2];
    
    public CloneTubeState CurrentState
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _currentState;
    }

    public byte CurrentStateIndex
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    public bool isCachingData;
    public int cachedOccupierId;
    public byte cachedStateId;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        CurrentStateIndex = byte.MaxValue;
        ChangeState(StateOpenAvailable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        _currentState.OnUpdate();

        if (GetOccupant() is not null && CloneTubeModule.RemoveIfPlayerPhysicalShipDestroyed && _playerShipDestroyed && PhotonNetwork.IsMasterClient)
        {
            BaseSpaceship playerShip = GetOccupant().GetPhysicalSpaceship();
            if (playerShip is not null)
            {
                if (playerShip.Sinking)
                {
                    return;
                }

                playerShip.AddSinkingPhase();
            }
            _playerShipDestroyed = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (ResourceManagerHookups.IsQuitting)
            return;

        NetworkSerialisation.RegisterComponentToSerialisation(this);
        
        CloneTubeModule = GetComponentInParent<CloneTubeModule>();
        entryButton.SetButtonState(true);
        entryButton.GetComponent<BoxCollider>().enabled = true;
        _listeners.Subscribe<SYSALIN.Game.Player.Player>("PlayerRemoved", PlayerRemoved);
        ResourceManagerHookups.OnCharactersLoaded += OnCharactersLoaded;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        if (ResourceManagerHookups.IsQuitting)
            return;

        if (photonView.IsMine && GetOccupant() is not null)
        {
            ReleaseOccupant();
        }

        NetworkSerialisation.UnregisterComponentFromSerialisation(this);

        entryButton.SetButtonState(false);
        entryButton.GetComponent<BoxCollider>().enabled = false;
        _listeners.UnsubscribeAll();
        ResourceManagerHookups.OnCharactersLoaded -= OnCharactersLoaded;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        // If the master client owns this clone tube and it is occupied, release the occupant.
        if (PhotonNetwork.IsMasterClient && GetOccupant() is not null && photonView.AmOwner)
        {
            // Change the occupant to null.
            ReleaseOccupant();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ActivateAbility()
    {
        SYSALIN.Game.Player.Player occupant = GetOccupant();
        if (occupant is null || CurrentState != StateOpenAvailable)
        {
            return;
        }

        ChangeState(StateHealing);
        photonView.RPC(nameof(TryEnterClonetube), RpcTarget.MasterClient);
        InvokeEventByType(FxEvents.HealingStart);
        InvokeEventByType(FxEvents.HealingTickSlow);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayerShipDestroyed()
    {
        _playerShipDestroyed = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeState(CloneTubeState newState)
    {
        if (CurrentStateIndex == (byte)Array.IndexOf(CloneTubeHatchStates, newState))
        {
            return;
        }

        if (photonView.IsMine)
        {
            CurrentStateIndex = (byte)Array.IndexOf(CloneTubeHatchStates, newState);
        }
        int oldStateIndex = CurrentState != null ? (byte)Array.IndexOf(CloneTubeHatchStates, CurrentState) : -1;

        if (CurrentState is not null)
        {
            CurrentState.OnExit();

            switch (oldStateIndex)
            {
                case 0:
                    break;
                case 2:
                    break;
                default:
#if DEBUG
                    if (PhotonNetwork.IsMasterClient && photonView.IsMine)
                    {
                        Debug.LogWarning($"{name}: Unhandled state case: {oldStateIndex}");
                    }
#endif
                    break;
            }
        }
        
        _currentState = newState;
        CurrentState.CloneTube = this;
        CurrentState.OnEnter(this);
        OnTubeStatusChange?.Invoke(this);

        int newStateIndex = CurrentState != null ? (byte)Array.IndexOf(CloneTubeHatchStates, CurrentState) : -1;

        if (oldStateIndex == Array.IndexOf(CloneTubeHatchStates, StateHealing))
        {
            onHealingEnded.Invoke();
            entryButton.gameObject.SetActive(true);
        }

        if (newStateIndex == Array.IndexOf(CloneTubeHatchStates, StateHealing))
        {
            onHealingStart.Invoke();
            entryButton.gameObject.SetActive(false);
        }

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetDoorState(bool isOpen)
    {
        if (IsDoorOpen == isOpen)
        {
            return;
        }

        IsDoorOpen = isOpen;
        cloneHatchAnimationController.Trigger(isOpen);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HealPlayer(SYSALIN.Game.Player.Player player, float healAmount)
    {
        CachedFacesAdaptation facesAdaptation = player.CachedComponents.Get<CachedFacesAdaptation>();
        facesAdaptation.Apply(healAmount);
        player.CachedComponents.Get<CustomCharacterHealth>().Heal(healAmount);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetOccupant(SYSALIN.Game.Player.Player player, bool isSpawning = false)
    {
            if (player == null)
            {
                Debug.LogWarning($"{name}: SetOccupant invoked with null player.");
                return;
            }

#if DEBUG
            Debug.Log($"{name}: SetOccupant invoked with player : {player}", this);
#endif
        
        bool playerLost = false;
        bool playerMoved = false;
        if (_occupant == player)
        {
            playerMoved = player.PlayerState.CloneTubeModuleId != CloneTubeModule.RuntimeID;
            playerLost = player.PlayerState.CloneTubeModuleId == CloneTubeModule.RuntimeID;
        }
        else

        {
            player.PlayerState.CloneTubeModuleId = CloneTubeModule.RuntimeID;

            if( _occupant!= null)
            {
                _occupant.PlayerState.CloneTubeModuleId = Guid.Empty;
            }
           
            _occupant = player;
            
           
        }

        player.CachedComponents.Get<CachedModuleTracking>()?.AssignModule(CloneTubeModule, this);

        player.CameraSetup();
        
        player.PlayerState.EnableComponentsLocal();

        player.GetLocalPlayerNetwork().Profile.ApplyColors();

        if (player.IsLocal)
        {
            player.ItemStorage.BlockReveal = false;
                        
            player.ItemStorage.BlockReveal = true;
        }

        if (playerLost)
        {
#if DEBUG
            Debug.LogWarning($"{name}: player count {player.CachedComponents.Get<CachedClientDamageApplier>().Counter}");
#endif
            player.ImmobilizePlayer(false);
        }
        else if (playerMoved)
        {
            player.ImmobilizePlayer(true);
        }

        player.DisableComponentsLocal();

        player.CachedComponents.Get<CachedFacesAdaptation>().Apply(0);

        if (player.IsLocal)
        {
            AudioFader.FadeIn(0.5f);

            player.PlayerState.SpawnPlayerVisual();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SYSALIN.Game.Player.Player GetOccupant()
    {
        return _occupant;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OccupantIsLocal()
    {
        return GetOccupant()?.IsLocal ?? false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReleaseOccupant()
    {
        if (_occupant != null)
        {
            _occupant.PlayerState.EnableComponentsLocal();
            _occupant.ImmobilizePlayer(false);
        }
        _occupant = null;
        OnTubeExited?.Invoke();
    }

    /// <summary>
    /// Raised when the tube changes state, and when its occupant leaves it.
    /// </summary>
    public event Action<CloneTube> OnTubeStatusChange;
    public event Action OnTubeExited;

    /// <summary>
    /// The tube's number in the ship's list of tubes.
    /// </summary>
    public int tubeIndex => Index;

    /// <summary>
    /// True while a player lies in the tube.
    /// </summary>
    public bool IsOccupied => GetOccupant() is not null;

    public Vector3 GetSpawnPosition() => SpawnPosition.position;

    public Quaternion GetSpawnRotation() => SpawnPosition.rotation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsAvailable()
    {
        return GetOccupant() is null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float OccupantSpawnPointSqrDistance()
    {
        SYSALIN.Game.Player.Player occupant = GetOccupant();
        return Vector3.SqrMagnitude(occupant.GetCharacterLocal().transform.position - SpawnPosition.position);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlaySpawnEffects()
    {
        cloneHatchAnimationController.OnSpawnEffect(CloneTubeModule._currentHealingBoost);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void InvokeEventByType(FxEvents eventType)
    {
        
        CachedPlayerInventory iCachedCharacterInventory = GetOccupant().CachedComponents.Get<CachedPlayerInventory>();
        
        if(GetOccupant().PlayerState.Integrity >= 99f && eventType == FxEvents.HealingSuccessful)
        {
            UIManager.ShowWarningMessage("ProgressIncreased");
             var diPossibleGuids = ResourceManager.Instance.PurchasableItems.Where((KeyValuePair<GUIDUnion, PurchasableItem> x) =>
             {
                 var item = ResourceManager.Instance.GetCarryableResourceAsset(x.Key);
                 return item != null && x.Value.ItemCategory == ResourceAssets.PurchasableItemParentCategory.Crafting && x.Value.ItemSubCategory == ResourceAssets.PurchasableItemSubCategory.Data;
             });

             var possibleGuids = diPossibleGuids.Select(x => x.Key).ToList();

            var neededIndex = GetOccupant().PlayerState.HealingsCompleted-1;

            if(neededIndex < possibleGuids.Count)
            {
                iCachedCharacterInventory.AddItem(possibleGuids[neededIndex]);
                GetOccupant().PlayerState.Integrity = 0f;
            }
            else
            {
                Debug.LogError("This guy out of new guids to unlock. Healings Completed: "+ GetOccupant().PlayerState.HealingsCompleted);
            }

            
            GetOccupant().PlayerState.HealingsCompleted++;

            if(GetOccupant().IsLocal)
            HealPlayer(GetOccupant(), GetOccupant().PlayerState.Integrity);
        }

        switch (eventType)
        {
            case FxEvents.OccupiedStart:
                onOccupiedStart.Invoke();
                break;

            case FxEvents.OccupiedEnded:
                onOccupiedEnded.Invoke();
                break;

            case FxEvents.HealingStart:
                onHealingStart.Invoke();
                break;

            case FxEvents.HealingEnded:
                onHealingEnded.Invoke();
                break;

            case FxEvents.HealingTickFast:
                onHealingTickFast.Invoke();
                break;

            case FxEvents.HealingTickSlow:
                onHealingTickSlow.Invoke();
                break;

            case FxEvents.BiomassDepletion:
                onBiomassDepletion.Invoke();
                break;
            
            case FxEvents.HealingSuccessful:
                onHealingSuccessful.Invoke();
                break;
            
            case FxEvents.BiomassAddedDuringSlowHealing:
                onBiomassAddedDuringHealing.Invoke();
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(eventType), eventType, null);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayerRemoved(SYSALIN.Game.Player.Player player) {
        if (GetOccupant() is not null && GetOccupant() == player) {
#if DEBUG
            Debug.Log($"{name}: PlayerRemoved");
#endif
            ReleaseOccupant();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestOpenDoorFromInside()
    {
        photonView.RPC(nameof(RequestOpenDoorFromInsideInternal), RpcTarget.MasterClient);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void RequestOpenDoorFromInsideInternal()
    {
        // Validate if masterclient still.
        if (!PhotonNetwork.LocalPlayer.IsMasterClient)
        {
            return;
        }

        if (CurrentState is CloneTubeOpenAvailable || CurrentState is CloneTubeOpenUnavailable)
        {
            // Valid. Jump to open unavailable. Photonview is owned by the MasterClient, so it can do the change here.
            ChangeState(StateOpenUnavailable);
            return;
        }
#if DEBUG
        Debug.Log($"{name}: BREACHED! PROCESSING BREACH");
#endif
        if (GetOccupant()?.GeosLocal.Count > 0)
        {
            var geo = GetOccupant().GeosLocal[0];
            if (geo.CurrentHealth > 0)
            {
                geo.EvaluateBreaching();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void TryEnterClonetube()
    {
        // Validate if healing has been commenced (cloned).
        if (CurrentState is CloneTubeHealing || !ValidateCanEnter())
        {
            return;
        }

        photonView.RPC(nameof(TryEnterClonetubeInternal), RpcTarget.MasterClient);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ValidateCanEnter()
    {
        return CurrentState is CloneTubeOpenAvailable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void TryEnterClonetubeInternal(PhotonMessageInfo info)
    {
        // Validate if masterclient still.
        if (!PhotonNetwork.LocalPlayer.IsMasterClient)
        {
            return;
        }

        // Validate sender.
        NetworkManager.FetchPlayerFromInfo(info, player => {
            SYSALIN.Game.Player.Player senderPlayer = player;
            // Validate entering state.
            if (CurrentState is not CloneTubeOpenAvailable || IsAvailable() == false || senderPlayer.PlayerState.HasJoinedGame == false || senderPlayer.PlayerState.Player != senderPlayer) {
                photonView.RPC(nameof(EnterClonetubeCallback), info.Sender, false);
                return;
            }

            byte oldIndex = 0;

            if (CurrentState != null)
            {
                oldIndex = (byte)Array.IndexOf(CloneTubeHatchStates, CurrentState);
            }


#if DEBUG
            Debug.Log($"{name}: TryEnterClonetubeInternal: Valid, old state is {oldIndex}.");
#endif

            // Change state to OpenUnavailable, Photonview is owned by MasterClient, so it can do the change here.
            ChangeState(StateOpenUnavailable);
            // Set the occupant in this Clonetube.
            SetOccupant(senderPlayer, false);
            

            // Inform sender that the EnterCloneTube process has been successfully finished.
            photonView.RPC(nameof(EnterClonetubeCallback), info.Sender, true);
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void EnterClonetubeCallback(bool entryOk)
    {
        var player = GetOccupant();
        if (entryOk is false)
        {
#if DEBUG
            Debug.Log($"{name}: TryEnterClonetubeInternal: Invalid!");
#endif
            return;
        }

        if (player == null)
        {
#if DEBUG
            Debug.Log($"{name}: TryEnterClonetubeInternal: Player == null!");
#endif
            return;
        }

        if (player.ImmobilizationCount == 0)
        {
            player.ImmobilizePlayer(true);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnCharactersLoaded()
    {
        if (isCachingData)
        {
            if(cachedOccupierId == 0)
            {
                _occupant = null;
            }
            else
            {
                _occupant = ResourceManager.Instance.congregate.PlayerManager[cachedOccupierId];
                SetOccupant(_occupant);
            }

            if(cachedStateId != (byte)Array.IndexOf(CloneTubeHatchStates, StateHealing))
                _currentState = CloneTubeHatchStates[cachedStateId];
            else
                _currentState = StateOpenUnavailable;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (isCachingData)
        {
            if (stream.IsReading)
            {
                cachedOccupierId = (int)stream.ReceiveNext();
                cachedStateId = (byte)stream.ReceiveNext();

                IsDoorOpen = (bool)stream.ReceiveNext();
                CloneTubeModule.ModuleDurability = (float)stream.ReceiveNext();
                CloneTubeModule._units = (int)stream.ReceiveNext();
                CloneTubeModule._rangesMet = (int)stream.ReceiveNext();
                CloneTubeModule._maxDamageableIntegrity = (float)stream.ReceiveNext();
                CloneTubeModule._currentHealingBoost = (float)stream.ReceiveNext();
                CloneTubeModule._currentConsumptionPercentage = (float)stream.ReceiveNext();
            }
        }
    }

}
