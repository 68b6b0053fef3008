/*
 * Runs a ship's void drive: players set a bank of engines charging through levers or clicks, and
 * FixedUpdate raises a shared jump charge from 0 to 1 while they charge and lowers it otherwise.
 * Once charge is full, the jump lever starts or aborts a jump. Charging flags travel both as
 * SetEngineCharging RPCs and as a bitmask in OnPhotonSerializeView. An activation sync state is
 * re-sent on a timer, and remote copies fall back to Off when messages stop. As the VoidJumpSystem
 * hook, it discharges the engines when relocation ends, and the charge also drives a signature
 * emission and an overdrive switch on other modules.
 */
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Scanning;
using Gameplay.Ship;
using Gameplay.Utilities;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Space;
using DG.Tweening.Plugins;
using FMOD;
using Gameplay.Ship.VoidJump;
using Sirenix.Serialization;
using SYSALIN.Client.Ship.Interactions;
using UnityEngine.Events;


namespace SYSALIN.Ship.Modules
{
    public partial class VoidDriveModule : CellModule, IDescriptiveModifierSource, IModifierSource, IVoidJumpSystemHook
    {
        #region Constants

        /// <summary>
        /// Rate factor used only while every engine charges; with only some engines charging, the
        /// base rate applies.
        /// </summary>
        public const float CHARGE_INCREASE_MULTIPLIER = 1.5f;
        /// <summary>
        /// Factor on jumpDischargeSpeed while draining; for example, 0.05 times 12 at a fixed step
        /// of 0.02 s lowers the charge by 0.012 per step.
        /// </summary>
        public const float CHARGE_DECREASE_MULTIPLIER = 12.0f;
        
        #endregion // Constants

        #region Fields
        public PlayerControlledShip parentShip;
        public Helm helm;
        public ShipEngine shipEngine;
        /// <summary>
        /// Engine bank. The array index is the engine index sent in RPCs and the bit position in
        /// the serialized byte, so the serialized form carries at most eight engines.
        /// </summary>
        public VoidDriveEnginePart[] Engines;
        [FormerlySerializedAs("jumpChargeChangeSpeed")]
        public ModifiableFloat jumpChargeSpeed;
        /// <summary>
        /// A value above zero makes the jump lever pullable; at zero, reaching full charge plays
        /// the EngineCharged trigger instead.
        /// </summary>
        public ModifiableInt VoidJumpCapable;
        public event System.Action OnJumpChargeChanged;
        public float jumpDischargeSpeed;
        /// <summary>
        /// Period of the activation sync timer used by UpdateSyncState.
        /// </summary>
        public float syncTimerSeconds;
        public float syncChargeBonusPercent;
        public UnityEvent<ActivationSyncState> onSyncStateChanged;
        [SerializeField] 
        public float signatureWhenMaxJumpCharge;
        [SerializeField] 
        public float signatureMultiplierInSilentMode;
        public StatMod[] EngineChargeModifiers;
        public StatMod[] AutoSteeringModifiers;
        /// <summary>
        /// Each fixed step sets these to 0 while charging or homing, and to 1 otherwise.
        /// </summary>
        public StatMod[] VoidApproachingDestinationSteeringModifiers;
        /// <summary>
        /// Accumulates fixed-step time; it is reset to minus the period after each check and to 0
        /// on each received state.
        /// </summary>
        public float _syncTimer;
        public ActivationSyncState _activationSyncState;
        public SYSALIN.Ship.Scanning.SignatureModifier _signatureEmission;
        public SYSALIN.Ship.Scanning.SignatureComponent _signatureComponent;
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        public SilentModeState _silentModeState;
        public CentralShipComputerModule _shipComputer;
        public bool _initListeners = false;
        /// <summary>
        /// Last full-charge state the overdrive switch was run for, so that the switch runs only
        /// when full charge is gained or lost.
        /// </summary>
        public bool enginesChargedModsApplied = false;
        [System.NonSerialized]
        public int[] PlayersChargingDriveActorNumbers;
        public VoidJumpSystem voidJumpSystem;
        public Vector3 velocityToRelocateInVoid;
        public const float TIME_TO_MOVE_TO_SECTOR_ENTRY_POINT = 0.1f;
        #endregion // Fields

        #region Properties

        public PhotonView HookPv => _photonView;

        /// <summary>
        /// Every set raises OnJumpChargeChanged, even when the value is unchanged; writes to
        /// _jumpCharge directly raise nothing.
        /// </summary>
        public float JumpCharge
        {
            get => _jumpCharge;
            set
            {
                _jumpCharge = value;

                OnJumpChargeChanged?.Invoke();
            }
        }

        /// <summary>
        /// Each read builds a new array from the engines; the setter copies by index and needs an
        /// array at least as long as Engines.
        /// </summary>
        public bool[] EngineChargingStates
        {
            get
            {
                bool[] states = new bool[Engines.Length];
                for (int i = 0; i < Engines.Length; i++)
                {
                    states[i] = Engines[i].IsCharging;
                }

                return states;
            }

            set
            {
                for (int i = 0; i < Engines.Length; i++)
                {
                    Engines[i].IsCharging = value[i];
                }
            }
        }

        public Lever VoidJumpLever => helm != null ? helm.VoidJumpLever : null;

        /// <summary>
        /// Full means 1 or more, and FixedUpdate clamps the charge to at most 1.
        /// </summary>
        public bool IsFullyCharged => _jumpCharge >= 1;

        /// <summary>
        /// With no engines this returns true, while IsChargingAnyEngine returns false.
        /// </summary>
        public bool IsChargingAllEngines
        {
            get
            {
                foreach (bool isCharging in EngineChargingStates)
                {
                    if (isCharging == false)
                    {
                        return false;
                    }
                }
                
                return true;
            }
        }

        public bool IsChargingAnyEngine
        {
            get
            {
                foreach (bool isCharging in EngineChargingStates)
                {
                    if (isCharging == true)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }

        /// <summary>
        /// Gives the same result as IsChargingAnyEngine.
        /// </summary>
        public bool IsCharging
        {
            get
            {
                foreach (bool engineState in EngineChargingStates)
                {
                    if (engineState == true)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }
        #endregion // Properties


        #region MonoBehaviour Implementation

        public override void Awake()
        {
            // Set before base.Awake runs.
            engineOnState = true;
            base.Awake();
            
        }
        
        public override void Start()
        {
            // The hook index becomes 0 only when this module is accepted as the system's active
            // hook; TryStartImpulseJumpInternal refuses to start a jump while the index is -1.
            if(voidJumpSystem == null)
                voidJumpSystem = GetComponentInParent<VoidJumpSystem>();
            if (voidJumpSystem != null && voidJumpSystem.TrySetAsActiveSystemHook(this))
                SetVoidJumpSystemHookIndex(0);
            base.Start();

            // Applies the current capability once after subscribing, then publishes the current
            // charging state to others and to the animators.
            VoidJumpCapable.Event += OnVoidJumpCapabilityChanged;
            OnVoidJumpCapabilityChanged();

            ChargingChanged();
        }

        public override void OnEnable()
        {
            base.OnEnable();
            // Only inside a CellZone: the zone's light source list is replaced with a new database
            // built from it, then listeners are set up once.
            if (GetComponentInParent<CellZone>().IsNull() == false)
            {
                GetComponentInParent<CellZone>().powerLightSources = 
                    PowerLightSources.InstantiateMultiConnectionDB(GetComponentInParent<CellZone>().powerLightSources);
                
                InitializeListeners();
            }
        }

        /// <summary>
        /// Requires a PlayerControlledShip above this object, and takes the helm and engine from
        /// its children.
        /// </summary>
        public void GetReferences()
        {
            PlayerControlledShip part = GetComponentInParent<PlayerControlledShip>();
            helm = part.GetComponentInChildren<Helm>();
            shipEngine = part.GetComponentInChildren<ShipEngine>();
            parentShip = part;
        }
        public override void OnDisable()
        {
            base.OnDisable();
        }

        public void OnVoidJumpCapabilityChanged()
        {
            // The lever can be pulled only while VoidJumpCapable is above zero.
            if (VoidJumpLever.IsNotNull())
            {
                VoidJumpLever.SetCanPullState(VoidJumpCapable.value > 0);
            }
        }
        
        /// <summary>
        /// With a network view, a pullable lever tries a jump; otherwise, pulling it switches off
        /// every charging engine, locally only.
        /// </summary>
        public void OnJumpLeverPulled()
        {
            if (HasPhotonView)
            {
                if (VoidJumpLever.CanPull)
                {
                    TryStartImpulseJump();
                }
                else if (IsCharging)
                {
                    StopEnginesCharging();
                }                
            }
        }

        public void OnPowerStateChange(bool isOn)
        {
            foreach (var engine in Engines)
            {
                engine.model.GetComponent<Animator>().SetBool("VoidJumpEngines", isOn);
            }
        }
        
        public void ChargingChanged()
        {
            // Tells other clients Charging or Off, and sets every engine's EngineCharging animator
            // flag; it runs after each change to charging.
            bool isCharging = IsChargingAnyEngine;
            if (PhotonView.IsNotNull())
            {
                PhotonView.RPC(nameof(ChangeSyncState), RpcTarget.Others,
                    isCharging ? ActivationSyncState.Charging : ActivationSyncState.Off);
            }
            foreach (var engine in Engines)
            {
                engine.model.GetComponent<Animator>().SetBool("EngineCharging", isCharging);
            }
        }
        
        /// <summary>
        /// Maps the lever index to the first engine using that lever. Only an engine that is not
        /// charging is switched on, through an RPC to all clients. An unknown lever is logged and
        /// ignored.
        /// </summary>
        public void OnChargeLeverPulled(int leverIdx)
        {
            int engineIdx = -1;
            
            for (int c = 0; c < Engines.Length; c++)
            {
                if (Engines[c].ChargeLever.leverIndex == leverIdx)
                {
                    engineIdx = c;
                    break;
                }
            }

            if (engineIdx == -1)
            {
                ErrorLog.Write("on void drive module could not find charge targetEngine for lever " + leverIdx);
                return;
            }

            if (Engines[engineIdx].IsCharging == false)
            {
                if (HasPhotonView == true)
                {
                    PhotonView.RPC(nameof(SetEngineCharging), RpcTarget.All, engineIdx, true);
                }
            }
        }
        
        /// <summary>
        /// Mirrors OnChargeLeverPulled: it switches a charging engine off for all clients.
        /// </summary>
        public void OnChargeLeverUnlocked(int leverIdx)
        {
            int engineIdx = -1;
            
            for (int c = 0; c < Engines.Length; c++)
            {
                if (Engines[c].ChargeLever.leverIndex == leverIdx)
                {
                    engineIdx = c;
                    break;
                }
            }

            if (engineIdx == -1)
            {
                ErrorLog.Write("on void drive module could not find charge targetEngine for lever " + leverIdx);
                return;
            }

            if (Engines[engineIdx].IsCharging == true)
            {
                if (HasPhotonView == true)
                {
                    PhotonView.RPC(nameof(SetEngineCharging), RpcTarget.All, engineIdx, false);
                }
            }
        }

        public void OnGrabLever()
        {
        }
        
        /// <summary>
        /// Runs once. It follows the power input's state changes, subscribes to silent mode on the
        /// session's view event bus when that scene is registered, and caches the ship computer
        /// that the overdrive switch reads.
        /// </summary>
        public void InitializeListeners()
        {
            if (_initListeners)
                return;
            GetComponentInParent<PowerInputComponent>().OnPowerStateChange.AddListener(ComputerState);
            NetworkManager.LocalSceneRegistry.Get<GameSessionScene>()?.mainContext.viewEventBus
                .SubscribeProducer<SilentModeState>("SfxBus.OnSilentModeChanged", this, OnSilentModeChanged);
            _shipComputer = GetComponentInParent<CentralShipComputerModule>();

            _initListeners = true;
        }

        public void InitializePoweredLightSources()
        {
            if (PowerLightSources.Count == 0)
            {
                RegisterAsPoweredLightSource(true);
            }
        }
        
        /// <summary>
        /// Stored here and used by UpdateSignatureAmount to scale the signature.
        /// </summary>
        public void OnSilentModeChanged(SilentModeState state) => _silentModeState = state;
        

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            
            // Handle syncing
            UpdateSyncState();

            // Only the owner, or a module with no network view, handles clicks, lever states and
            // charging, and only while its helm is piloting and the module is enabled. Otherwise,
            // while any engine charges, the charge drains.
            if ((PhotonView.IsNull() || PhotonView.IsMine == true) && helm.IsPiloting && Enabled == true)
            {
                // A Fire1 press toggles the engine whose charge lever is hovered, and only when
                // the jump lever belongs to this client.
                if (SYSALIN.Input.InputService.Instance.InputActionReferences?.Fire1?.action?.triggered == true)
                {
                    int engineIdx = -1;
                    if (VoidJumpLever.IsMine)
                    {
                        for (int c = 0; c < Engines.Length; c++)
                        {
                            if (Engines[c].ChargeLever.isHovered)
                            {
                                engineIdx = c;
                                break;
                            }
                        }
                    }

                    if (engineIdx >= 0)
                    {
                        bool engineCharging = Engines[engineIdx].IsCharging == false;
                        if (HasPhotonView == true)
                        {
                            PhotonView.RPC(nameof(SetEngineCharging), RpcTarget.All, engineIdx, engineCharging);
                        }
                    }
                }
                
                int levelIndex = 0;
                while (levelIndex < Engines.Length)
                {
                    var chargeLever = Engines[levelIndex].ChargeLever;

                    // While the jump lever can be pulled, every charge lever is disabled;
                    // otherwise the levers are re-enabled while the module is enabled.
                    if (VoidJumpLever.CanPull == true)
                    {
                        chargeLever.leverCanPull = false;
                        chargeLever.leverInteractive = false;

                        levelIndex += 1;
                        continue;
                    }

                    if (Enabled == true)
                    {
                        if (chargeLever.leverCanPull == false)
                        {
                            chargeLever.leverCanPull = true;
                            chargeLever.leverInteractive = true;
                        }
                    }
                    else
                    {
                        chargeLever.leverCanPull = false;
                        chargeLever.leverInteractive = false;
                    }

                    levelIndex += 1;
                }
            
                // Handle charging.
                if (voidJumpSystem.IsOnExitHoldState &&
                    IsChargingAnyEngine == true)
                {
                    // Charge grows only in the exit hold state. For example, a jumpChargeSpeed of
                    // 0.2 at 0.02 s adds 0.004 per step with some engines and 0.006 with all,
                    // reaching full in 250 or about 167 steps.
                    float dt = Time.fixedDeltaTime;

                    var oldCharge = JumpCharge;
                    if (IsChargingAllEngines == true)
                    {
                        JumpCharge = Mathf.Clamp01(oldCharge + jumpChargeSpeed.value * CHARGE_INCREASE_MULTIPLIER * dt);
                    }
                    else 
                    {
                        JumpCharge = Mathf.Clamp01(oldCharge + jumpChargeSpeed.value * dt);
                    }
                    
                    // We have just become full / reached capacity.
                    if (JumpCharge >= 1.0f && oldCharge < 1.0f)
                    {
                        // On the step the charge first reaches 1, engines play EngineCharged only
                        // when the drive is not void jump capable.
                        if (VoidJumpCapable.value == 0)
                        {
                            foreach (var engine in Engines)
                            {
                                engine.model.GetComponent<Animator>().SetTrigger("EngineCharged");
                            }
                        }
                    }                    
                    UpdateSignatureAmount();
                }
            }
            else if (IsCharging)
            {
                // Drains the charge; at zero, every engine is switched off locally, which ends
                // draining on later steps.
                var oldCharge = JumpCharge;
                JumpCharge = Mathf.Clamp01(oldCharge - (jumpDischargeSpeed * CHARGE_DECREASE_MULTIPLIER * Time.fixedDeltaTime));
                
                if (JumpCharge <= 0)
                {
                    DischargeEnginesInstantly();
                }
                UpdateSignatureAmount();
            }
            
            
            // Update modifiers.
            for (int c = 0; c < VoidApproachingDestinationSteeringModifiers.Length; c++)
            {
                // Refreshed every fixed step, regardless of ownership or piloting.
                VoidApproachingDestinationSteeringModifiers[c].ModifiedValue = IsCharging || voidJumpSystem.IsOnJumpHomingState ? 0 : 1;
            }
            
            foreach (var engine in Engines)
            {
                // The MaxCharge animator float follows the charge every step.
                engine.model.GetComponent<Animator>().SetFloat("MaxCharge", _jumpCharge);
            }
            // Apply engine charged modifiers.
            bool isAllEnginesFullyCharged = _jumpCharge >= 1.0f;
            // Runs only on the step full charge is gained or lost.
            if (enginesChargedModsApplied != isAllEnginesFullyCharged)
            {
                if (isAllEnginesFullyCharged)
                {
                    // For each module with a support component, the switch to overdrive is skipped
                    // when the local player's cell partition is empty while chargers are listed,
                    // when the engine bank's cargo index reaches the ship player count, or when
                    // the charger in the last player slot is not the local player.
                    foreach (var module in parentShip.ShipModules)
                    {
                        if (module.Cell_NetworkObjectSupportComponent.IsNull())
                            continue;
                        if (_shipComputer.CargoComp.PartitionByCell(_shipComputer.CargoComp.shipPlayerList, PhotonNetwork.LocalPlayer.ActorNumber).Count == 0 && PlayersChargingDriveActorNumbers != null && PlayersChargingDriveActorNumbers.Length > 0) continue;
                        if (IndexOfTotalInCargo(Engines[0].index, Engines.Length) >= _shipComputer.CargoComp.shipPlayerList.Count) continue;
                        if (PlayersChargingDriveActorNumbers != null)
                            if (PlayersChargingDriveActorNumbers[_shipComputer.CargoComp.shipPlayerList.Count - 1] == PhotonNetwork.LocalPlayer.ActorNumber == false) continue;
                        var comp = module.Cell_NetworkObjectSupportComponent;

                        comp.Switch_Over_To_Class_Mods_Active_Overdrive();
                    }
                }
                else
                {
                    foreach (var module in parentShip.ShipModules)
                    {
                        if (module.Cell_NetworkObjectSupportComponent.IsNull())
                            continue;
                        // Switching back needs the charger list, and only happens when the local
                        // player is the charger in the last player slot.
                        if (PlayersChargingDriveActorNumbers == null) continue;
                        if (PlayersChargingDriveActorNumbers[_shipComputer.CargoComp.shipPlayerList.Count - 1] == PhotonNetwork.LocalPlayer.ActorNumber == false) continue;
                        var comp = module.Cell_NetworkObjectSupportComponent;

                        comp.Switch_Back_from_Ovedrive_Active_To_Desired_Mods();
                    }
                }
                // Recorded even when every module was skipped.
                enginesChargedModsApplied = isAllEnginesFullyCharged;
            }
        }

        #endregion // MonoBehaviour Implementation

        /// <summary>
        /// Signature is the charge times signatureWhenMaxJumpCharge, scaled again in silent mode;
        /// for example, charge 0.5, a maximum of 40 and a multiplier of 0.25 give 5. Nothing is set
        /// while no emission is assigned.
        /// </summary>
        public void UpdateSignatureAmount()
        {
            if (_signatureEmission == null)
                return;

            float signature = JumpCharge * signatureWhenMaxJumpCharge;
            if (_silentModeState == SilentModeState.Active)
            {
                signature *= signatureMultiplierInSilentMode;
            }

            _signatureEmission.SetSignatureMod(false, true, signature, SpacecraftType.Off);
        }
        
        [PunRPC]
        public void SetEngineCharging(int index, bool state, PhotonMessageInfo info)
        {
            // An empty engine bank disables the module. An index out of range is logged with its
            // sender and ignored.
            if (Engines.Length == 0)
            {
                ErrorLog.Write($"Void Drive Engine bank must be populated for void drive module to work on {Parent.gameObject.name}");
                Enabled = false;
                return;
            }
            if (index < 0 || index >= Engines.Length)
            {
                ErrorLog.Write($"Player {info.Sender} sent engine index {index} outside of the void drive engine bank on {Parent.gameObject.name}");
                return;
            }
            // Acts only on a real change, so repeating the current state does nothing.
            if (Engines[index].IsCharging != state)
            {
                SetEngineChargingLocal(index, state);
                ChargingChanged();
            }
        }

        /// <summary>
        /// OnEngineChargingSet runs on every change, and non-owners also republish the charging
        /// state here.
        /// </summary>
        public void SetEngineChargingLocal(int index, bool state)
        {
            Engines[index].IsCharging = state;
            OnEngineChargingSet(index, state);
            if (PhotonView.IsNotNull() && PhotonView.IsMine == false)
            {
                ChargingChanged();
            }
        }

        /// <summary>
        /// Runs every fixed step. The owner, or a module with no network view, sends Charging or
        /// Off only when it differs from the last sent state, at most once per timer cycle. A
        /// non-owner whose timer runs out with no ChangeSyncState received falls back to Off.
        /// </summary>
        [Button]
        public void UpdateSyncState()
        {
            if (PhotonView.IsNull() || PhotonView.IsMine == true)
            {
                if (_syncTimer >= syncTimerSeconds)
                {
                    if (IsChargingAnyEngine)
                    {
                        if (_activationSyncState != ActivationSyncState.Charging)
                        {
                            _activationSyncState = ActivationSyncState.Charging;
                            onSyncStateChanged?.Invoke(ActivationSyncState.Charging);
                            if (PhotonView.IsNotNull())
                            {
                                PhotonView.RPC(nameof(ChangeSyncState), RpcTarget.Others,
                                    ActivationSyncState.Charging);
                            }
                        }
                    }
                    else
                    {
                        if (_activationSyncState != ActivationSyncState.Off)
                        {
                            _activationSyncState = ActivationSyncState.Off;
                            onSyncStateChanged?.Invoke(ActivationSyncState.Off);
                            if (PhotonView.IsNotNull())
                            {
                                PhotonView.RPC(nameof(ChangeSyncState), RpcTarget.Others,
                                    ActivationSyncState.Off);
                            }
                        }
                    }             


                    // Resetting to minus the period puts two periods between checks; for example,
                    // a period of 0.5 gives a check every 1 second of fixed time.
                    _syncTimer = -syncTimerSeconds;
                }
            }
            else
            {
                if (_syncTimer >= syncTimerSeconds)
                {
                    if (_activationSyncState != ActivationSyncState.Off)
                    {
                        _activationSyncState = ActivationSyncState.Off;
                        onSyncStateChanged?.Invoke(ActivationSyncState.Off);
                        PhotonView.RPC(nameof(ChangeSyncState), RpcTarget.Others,
                            ActivationSyncState.Off);
                    }

                    _syncTimer = -syncTimerSeconds;
                }
            }
        
            _syncTimer += Time.fixedDeltaTime;
        }

        [PunRPC]
        public void ChangeSyncState(ActivationSyncState state)
        {
            if (_activationSyncState != state)
            {
                _activationSyncState = state;
                onSyncStateChanged?.Invoke(state);
            } 
                
            // Every received state restarts the timer at 0, so a non-owner falls back to Off only
            // after a full period without a message.
            _syncTimer = 0;
        }

        public override void UpdateOn()
        {
            base.UpdateOn();

            // Each entry into the on state reports Off to listeners.
            onSyncStateChanged?.Invoke(ActivationSyncState.Off);
        }
        
        /// <summary>
        /// Local only: no RPC, charging event or animator update.
        /// </summary>
        public void StopEnginesCharging()
        {
            for (int c = 0; c < Engines.Length; c++)
            {
                Engines[c].IsCharging = false;
            }
        }

        public void DischargeEnginesInstantly()
        {
            JumpCharge = 0.0f;
            // Discharge any engines still charging.
            StopEnginesCharging();
        }

        public void TryStartImpulseJump()
        {
            // Only the owner runs the jump attempt, calling it directly with itself as the sender.
            if (HasPhotonView && PhotonView.IsMine)
            {
                TryStartImpulseJumpInternal(new PhotonMessageInfo(PhotonNetwork.LocalPlayer, PhotonNetwork.ServerTimestamp, PhotonView));
            }
        }
        
        [PunRPC]
        public void TryStartImpulseJumpInternal(PhotonMessageInfo info)
        {
            ImpulseJumpOutcome localResult;
            
            var voidJumpState = voidJumpSystem.CurrentState;
            // With full charge during void, autopilot or approach, the outcome is a discharge, and
            // only the owner may ask for it. With full charge in any other state, a networked
            // module starts a void jump, and a module without networking starts the impulse jump
            // at once.
            if (IsFullyCharged == true)
            {
                if (voidJumpState.IsNotNull() && voidJumpState.StateKind is 
                    (VoidJumpStateKind.Void or
                        VoidJumpStateKind.Autopilot or
                        VoidJumpStateKind.Approaching))
                {
                    if (HasPhotonView && PhotonView.Owner != info.Sender)
                    {
                        ErrorLog.Write($"Player {info.Sender} tried to stop void travel & discharge engines but only {PhotonView.Owner} can.");
                        return;
                    }
                    
                    localResult = ImpulseJumpOutcome.DischargeEngines;
                }
                else
                {
                    if (HasPhotonView)
                    {
                        localResult = ImpulseJumpOutcome.StartVoidJump;

                        if (_voidJumpSystemHookIndex == -1)
                        {
                            ErrorLog.Write("There is no JumpHookIndex for this VoidDriveModule");
                            return;
                        }

                        // The master client announces the lock to the others and starts void
                        // travel itself; any other client asks the master for the lock with this
                        // module's hook index.
                        if (PhotonNetwork.IsMasterClient == true)
                        {
                            VoidJumpSystem.GlobalInstance.PV.RPC(nameof(VoidJumpSystem.LockStartedRpc), RpcTarget.Others,
                                _voidJumpSystemHookIndex);
                            voidJumpSystem.Local_StartVoidTravel();
                        }
                        else
                        {
                            VoidJumpSystem.GlobalInstance.PV.RPC(nameof(VoidJumpSystem.RequestLockRpc), RpcTarget.MasterClient,
                                _voidJumpSystemHookIndex);
                        }
                    }
                    else // Mod doesn't have networking, run instantly.
                    {
                        localResult = StartImpulseJump();
                    }
                }
                
                // Feedback is shown only on clients other than the master client.
                if (PhotonNetwork.IsMasterClient == false)
                {
                    ShowLocalFeedback(localResult);
                }
            }
            else if (IsChargingAnyEngine && voidJumpState is
                         {
                             StateKind: VoidJumpStateKind.Engaging or VoidJumpStateKind.ExitHold
                             or VoidJumpStateKind.Relocating or VoidJumpStateKind.Arriving
                             or VoidJumpStateKind.FetchSectorState
                         })
            {
                // Below full charge, with an engine charging during engaging, exit hold,
                // relocating, arriving or sector-state fetch, the owner can abort by discharging
                // at once.
                if (HasPhotonView && PhotonView.Owner != info.Sender)
                {
                    ErrorLog.Write($"Player {info.Sender} tried to stop impulse jump and discharge engines but only {PhotonView.Owner} can.");
                    return;
                }
                
                DischargeEnginesInstantly();
            }
        }

        public void OnEnter(VoidJumpState jumpState)
        {
        }

        public void OnExit(VoidJumpState jumpState)
        {
            // Leaving the relocating state empties the charge, sets the emission to a small ship,
            // plays JumpBreaker and eases MaxCharge toward 0.
            if (jumpState.StateKind is VoidJumpStateKind.Relocating)
            {
                DischargeEnginesInstantly();

                _signatureEmission.SetSpacecraftType(SpacecraftType.SmallShip);

                DischargeEnginesInstantly();

                for (int i = 0; i < Engines.Length; i++)
                {
                    var model = Engines[i].model.GetComponent<Animator>();
                    model.SetTrigger("JumpBreaker");
                    model.SetFloat("MaxCharge", 0, 0.1f, Time.deltaTime);
                }
            }
        }
        
        public void UpdateState(VoidJumpState jumpState)
        {
            switch (jumpState.StateKind)
            {
                case VoidJumpStateKind.Relocating:
                {
                    break;
                }
            }
        }
        
        /// <summary>
        /// Decides without networking. Full charge during void, autopilot or approach gives
        /// DischargeEngines, and full charge elsewhere starts the jump. Charging in the system's
        /// charging state, or any relocating or arriving state, also gives DischargeEngines;
        /// anything else gives NotAJump.
        /// </summary>
        public ImpulseJumpOutcome TryStartJumpEngine()
        {
            ImpulseJumpOutcome result;
            if (IsFullyCharged == true)
            {
                if (voidJumpSystem.CurrentState.IsNotNull() && voidJumpSystem.CurrentState.StateKind is 
                        (VoidJumpStateKind.Void or
                        VoidJumpStateKind.Autopilot or
                        VoidJumpStateKind.Approaching))
                {                    
                    result = ImpulseJumpOutcome.DischargeEngines;
                }
                else
                {
                    result = StartImpulseJump();
                }
            }
            // We're trying to stop the initiation of a jump.
            else if (IsChargingAnyEngine && voidJumpSystem.IsChargingState || voidJumpSystem.CurrentState is { StateKind: VoidJumpStateKind.Relocating or VoidJumpStateKind.Arriving })
            {
                result = ImpulseJumpOutcome.DischargeEngines;
            }
            else
            {
                result = ImpulseJumpOutcome.NotAJump;
            }

            return result;
        }

        public void ShowLocalFeedback(ImpulseJumpOutcome localPullResult)
        {
        }

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
            if (stream.IsReading == false)
            {
                // Packs engine i into bit i; for example, engines 0 and 2 charging send 5.
                byte chargingBits = 0;
                for (int bit = 0; bit < Engines.Length; bit++)
                {
                    if (Engines[bit].IsCharging)
                    {
                        chargingBits |= (byte)(1 << bit);
                    }
                }

                stream.SendNext(chargingBits);
            }
            else
            {
                // Applies only the bits that changed, then republishes the charging state after
                // every read, whether or not anything changed.
                byte isCharging = (byte)stream.ReceiveNext();

                for (int bit = 0; bit < Engines.Length; bit++)
                {
                    var state = (isCharging & (1 << bit)) > 0;
                    if (state != Engines[bit].IsCharging)
                    {
                        SetEngineChargingLocal(bit, state);
                    }
                }

                ChargingChanged();
            }
        }
        
        public float _jumpCharge;
        
        public bool[] cachedEngineChargingStates;
        
        public void InitializeChargeLightSource()
        {
            // Passes ActiveStateAction a condition that jumpChargeSpeed is above zero and an
            // action that adds RegisterAsPoweredLightSource to _startInit.
            ActiveStateAction(() => jumpChargeSpeed.value > 0,
                () => { _startInit.value += RegisterAsPoweredLightSource; });
        }
        
        public string GetHeader()
        {
            return Name;
        }

        /// <summary>
        /// Lists one entry per engine, numbered from 1 and tagged Charging when charging, then the
        /// charge as a whole percent truncated down; for example, 0.756 shows 75.
        /// </summary>
        public string GetDescription()
        {
            string splitEngineState = "";
            int count = 0;
            foreach (var engine in Engines)
            {
                count++;
                switch (engine.IsCharging)
                {
                    case false:
                        splitEngineState =
                            splitEngineState + count + "<size=12%></color><size=100%> ";
                        break;
                    case true:
                        splitEngineState = splitEngineState + count + "<size=12%><color=#409AC0>[Charging]<size=100%> ";
                        break;
                }
            }

            return "" + "Engines<indent=18%> " + splitEngineState + "</color></indent>" + " " + "\n" +
                   "Charge Status<indent=30%>" + (int)(JumpCharge * 100) + "%<size=14%> </size></indent>" +
                   "        <size=150%>    ";
        }
        
        public void OnModuleStateChanged(CellModule testCellMod, bool condition)
        {
           
        }
    }
}
