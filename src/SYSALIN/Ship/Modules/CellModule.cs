using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.Configuration;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.Defects;
using Gameplay.Power;
using Gameplay.Ship;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;
using Room = Gameplay.Atmosphere.Room;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Base for powered ship modules; ties a power drain, an optional defect system, sockets and a
    /// room together.
    /// </summary>
    public partial class CellModule : AbstractEnvironmentalObject, IPowerDrainUser
    {
        public bool AvoidRegisteringPowerStat;

        #region Public Fields

        [FormerlySerializedAs("buildingConstraints")]
        public BuildingConstraints BuildingConstraints;

        public BuildSocket.BuildSocketCollider ToDisableColliders;

        [FormerlySerializedAs("timeToBoot")]
        public float TimeToBoot = 1.5f;

        /// <summary>
        /// Cloned object template for the build box of the module.
        /// </summary>
        [CloneStarObjectPicker]
        public CloneStarObjectRef BuildBoxRef;

        #endregion

        #region Private Fields

        private ModuleModifierProvider modProvider;
        private DefectSystem defectSystem;

        public CarryablesSocketProvider _socketProvider;

        #endregion

        #region Properties

        public ModuleModifierProvider ModProvider
        {
            get => modProvider;
            set => modProvider = value;
        }

        public DefectSystem DefectSystem
        {
            get => defectSystem;
            set => defectSystem = value;
        }

        /// <summary>
        /// True only while the power drain is added to a power system; IsPowered reads the same
        /// flag.
        /// </summary>
        public virtual bool IsInUse => _powerDrain.AddedToPowerSystem == true;

        public CarryablesSocketProvider SocketProvider
        {
            get => _socketProvider;
            set => _socketProvider = value;
        }

        /// <summary>
        /// All accessible sockets, which module can use to store/take/move items. Should NOT contain hands, holsters or other socket sources that is tech designed so it can be used without access to a module.
        /// </summary>
        public List<CarryablesSocket> CarryablesSockets => _socketProvider.Sockets;

        public bool IsBeingDeconstructed
        {
            get => _isBeingDeconstructed;
            set => _isBeingDeconstructed = value;
        }
        

        /// <summary>
        /// Assigned as the power drain's AddedToPowerSystemChanged guard. It returns true, meaning
        /// the change is blocked, only for a switch to on while the defect system cannot boot.
        /// Switching off is never blocked.
        /// </summary>
        public bool PreventTurnOn(bool oldVal, bool newVal)
        {
            return newVal == true && DefectSystem != null && DefectSystem.CanBootUp == false;
        }

        public ModuleState CurrentState
        {
            get => _currentState;
        }

        public override float HitPoints
        {
            // The unary Unity bool check treats a destroyed defect system as absent. With none,
            // reads fall back to maxHitPoints and writes are dropped.
            get => DefectSystem ? DefectSystem.Durability.Result() : maxHitPoints;
            set
            {
                if (DefectSystem != null)
                {
                    DefectSystem.Durability.Value = value;
                }
            }
        }

        public Room Room
        {
            get => _room;
            set => _room = value;
        }
        #endregion
        #region Private Fields
        
        public Action OnModuleInitialized;
        

        public readonly bool DEFAULT_POWER_STATUS = false;

        /// <summary>
        /// photonInstantiated should be false for modules with sockets built into the wall and should start disabled (so they're closed doors by default)
        /// if photonInstantiated is true there will be a mismatch between client and server until the OnPhotonInstantiate function is called that causes sockets
        /// to behave badly in-game and prevent them from being used by players crashing the game.
        /// </summary>
        public bool photonInstantiated = false;
        #endregion

        #region Public Methods

        [NonSerialized] public List<CarryablesSocket> ConnectedSockets;

        private bool _isBeingDeconstructed;

        private Room _room;

        /// <summary>
        /// Initializes <see cref="CellModule"/>: prepares <see cref="ConnectedSockets"/>, hooks the power drain guard and registers the module with its room.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            
            // A missing provider is only logged, once, and Awake carries on.
            if (SocketProvider == null)
            {
                Log.Once($"{name} -> requires a socket provider to place stuff in! Really.\n{this.GetFullHierarchyName()}");
            }

            if (ConnectedSockets == null)
            {
                ConnectedSockets = new List<CarryablesSocket>();
            }

            // Mods placed in the module's sockets reach the module through its mod provider.
            modProvider = new ModuleModifierProvider(this);
            if (SocketProvider != null && SocketProvider.Sockets != null)
            {
                foreach (CarryablesSocket socket in SocketProvider.Sockets)
                {
                    socket.OnAcquireCarryable += modProvider.OnAcquireCarryable;
                    socket.OnRemoveCarryable += modProvider.OnRemoveCarryable;
                }
            }

            // Plain assignment, so this replaces any guard set before it.
            PowerDrain.AddedToPowerSystemChanged = PreventTurnOn;
            PowerDrain.PowerStateChanged += OnDrainPowerStateChanged;
            
            // Raised from Awake, so only handlers attached before this point receive it.
            OnModuleInitialized?.Invoke();
            
            this.RegisterWithRoom();
        }

        public override void Start()
        {
            // The guard is assigned again after base.Start, so it is still the handler in place
            // even if base.Start changed it.
            base.Start();
            //WORKAROUND FOR BUILD SOCKET PROTOTYPES
            PowerDrain.AddedToPowerSystemChanged = PreventTurnOn;
            GetComponentInParent<SYSALIN.Space.PlayerControlledShip>()?.AddModule(this);

            // Without a power system, defect registration, the initial power state and door hookup
            // are all skipped.
            if (PowerSystem == null)
            {
                return;
            }

            // Drains outside a level power system are kept with the dungeon level.
            if (PowerSystem.PowerSystemMember.IsLevel == false)
            {
                PowerDrain.PersistToDungeonLevel = true;
            }
            
            // Defects register only for finished modules, on exactly one side: server-only on the
            // master client, client-only elsewhere.
            if (defectSystem != null && IsBeingDeconstructed == false && IsConstructing == false)
            {
                if (SpaceShipManager.IsMasterClient)
                {
                    defectSystem.ServerRegisterDefect(onlyOnServer: true);
                }
                else
                {
                    defectSystem.ClientRegisterDefect(onlyOnClient: true);
                }
            }

            if (defectSystem != null)
            {
                // This runs even while constructing, so the defect system starts with the drain's
                // current state. For example, an unpowered drain passes false.
                defectSystem.OnPowerStateChanged(PowerDrain.AddedToPowerSystem, false);
            }

            _connectedDoors = transform.GetComponentsInChildren<AbstractDoor>();

            // Doors reach the light controller only if a player ship exists at Start.
            if (SpaceShipManager.PlayerControlledShip)
            {
                SpaceShipManager.PlayerControlledShip.LightController?.AddConnectedDoors(_connectedDoors);
            }
        }

        public virtual void FixedUpdate()
        {
        }

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
        }

        /// <summary>
        /// Registers a collection of <see cref="CarryablesSocket"/>s by adding them to list of <see cref="ConnectedSockets"/> and <see cref="CarryablesSockets"/>
        /// </summary>
        /// <param name="sockets">Collection of sockets to be registered</param>
        public void RegisterSockets(List<CarryablesSocket> sockets)
        {
            // There is no duplicate check. The same socket passed twice appears twice in both
            // lists.
            this.RegisterSocketProvider();
            
            foreach (CarryablesSocket socket in sockets)
            {
                ConnectedSockets.Add(socket);
                CarryablesSockets.Add(socket);
            }
        }

        public void RegisterSockets(CarryablesSocket[] sockets)
        {
            RegisterSockets(new List<CarryablesSocket>(sockets));
        }

        /// <summary>
        /// Unlike TurnOff, this also raises OnStateChange.
        /// </summary>
        public virtual void EnterStateOff()
        {
            if (defectSystem)
            {
                defectSystem.ModifierUser.IsEffectorEnabled = false;
            }
            PowerDrain.enabled = false;
            OnStateChange();
        }

        public virtual void EnterStateOn()
        {
            if(PowerDrain)
                PowerDrain.enabled = true;
            OnStateChange();
        }

        /// <summary>
        /// Disables the module's modifier effector and its power drain.
        /// </summary>
        public void TurnOff()
        {
            if (defectSystem)
            {
                defectSystem.ModifierUser.IsEffectorEnabled = false;
            }
            
            _powerDrain.enabled = false;
            
        }

        /// <summary>
        /// Enables the module's power drain and modifier effector, unless the defect system prevents booting up.
        /// </summary>
        public virtual void TurnOn()
        {
            // The defect check comes first, so a module that cannot boot leaves both the drain and
            // the effector untouched.
            if (DefectSystem != null && DefectSystem.CanBootUp == false)
            {
                return;
            }
            
            if (this is Siphon == false)
            {
                Log.Info($"Calling TurnOn for {this.name}");
            }
            
            _powerDrain.enabled = true;

            if (defectSystem)
            {
                defectSystem.ModifierUser.IsEffectorEnabled = true;
            }
        }

        /// <summary>
        /// Callback handling powering on and off events.
        /// </summary>
        /// <param name="isOn">Whether the module was powered on or off</param>
        public virtual void PowerStatusChange(bool isOn)
        {
            // Calls are ignored unless the drain reports an actual status change.
            if (PowerDrain.StatusChanged == false)
            {
                return;
            }
            
            if (isOn)
            {
                TurnOn();
            }
            else
            {
                TurnOff();
            }
        }

        /// <summary>
        /// Behaviour to be executed in <see cref="Item.UpdateOn"/>. Forces virtual call for flexibility.
        /// </summary>
        public virtual void UpdateOn()
        {
            //Called when module is on
        }

        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
        }

        /// <summary>
        /// Follows the drain's power: the module is turned on or off and enters that state, so
        /// its power-state listeners hear it. A module whose defect system cannot boot stays off.
        /// </summary>
        public void OnDrainPowerStateChanged(bool isOn)
        {
            PowerStatusChange(isOn);
            if (isOn == (_currentState == ModuleState.On))
            {
                return;
            }

            if (!isOn)
            {
                EnterStateOff();
            }
            else if (DefectSystem == null || DefectSystem.CanBootUp)
            {
                EnterStateOn();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (PowerDrain != null)
            {
                PowerDrain.PowerStateChanged -= OnDrainPowerStateChanged;
            }
            // Null-conditional, because a module may never have been registered with a room.
            Room?.UnregisterObject(this);
            GetComponentInParent<SYSALIN.Space.PlayerControlledShip>()?.RemoveModule(this);
        }

        #endregion

        [SerializeField]
        private PowerDrain _powerDrain;

        public PowerDrain PowerDrain
        {
            get => _powerDrain;
            set => _powerDrain = value;
        }


        public bool IsPowered => _powerDrain.AddedToPowerSystem;
    }
}
