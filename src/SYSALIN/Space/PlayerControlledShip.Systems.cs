using System;
using System.Collections.Generic;
using Gameplay.Ship.VoidJump;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Scanning;
using SYSALIN.Ship.Shield;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The ship's systems as the session, the HUD and the scanners read them: hull and sockets,
    /// hardpoints, subsystems with their override settings, its config, drives and movement.
    /// </summary>
    public partial class PlayerControlledShip
    {
        [SerializeField] public PlayerShipConfig _config = new PlayerShipConfig();

        /// <summary>
        /// Weapon hardpoints: switched off by an override, or forced off by an overload.
        /// </summary>
        public bool Hardpoint1OverrideOffline;
        public bool Hardpoint2OverrideOffline;
        public bool Hardpoint1ForceOffline;
        public bool Hardpoint2ForceOffline;

        public readonly ShipSubsystem DrillComponent = new ShipSubsystem();
        public readonly ShipOxygenSubsystem Oxygen = new ShipOxygenSubsystem();
        public readonly ShipShieldSubsystem ShipShield = new ShipShieldSubsystem();

        /// <summary>
        /// The override settings of the lower and upper halves of an asymmetric shield.
        /// </summary>
        public readonly ShipSystemSettings SettingsLow = new ShipSystemSettings();
        public readonly ShipSystemSettings SettingsUp = new ShipSystemSettings();

        public DroneDisplayWarningState DroneDisplayWarningState;
        public LightCondition LightCondition;

        /// <summary>
        /// The ship's overall status code as the status logger records it.
        /// </summary>
        public int ShipStatus;

        /// <summary>
        /// Structural stress from damage taken, and the thrust the engines give now.
        /// </summary>
        public float DamageStress;
        public float CurrentThrust;

        /// <summary>
        /// True once an enemy has spotted the crew's ship.
        /// </summary>
        public bool HasPlayerBeenSpotted;

        /// <summary>
        /// True while this ship is the crew's primary ship.
        /// </summary>
        public readonly EventVariable<bool> Primary = new EventVariable<bool>();

        public PlayerControlledShipState CurrentState = PlayerControlledShipState.Void;

        public readonly ShipModifierManager modifierManager = new ShipModifierManager();
        public readonly ShipSuperCapDrive SuperCapDrive = new ShipSuperCapDrive();
        public readonly ShipResourceStorage LocalSpaceStorage = new ShipResourceStorage();

        private CarryablesSocketShelf _coreResourceShelf;
        private readonly Dictionary<CarryablesSocket, object> _socketPayloads = new Dictionary<CarryablesSocket, object>();

        private Action _jumpAnchorDropped;

        /// <summary>
        /// Raised when the ship drops its jump anchor to leave the sector.
        /// </summary>
        public event Action JumpAnchorDropped
        {
            add
            {
                _jumpAnchorDropped -= value;
                _jumpAnchorDropped += value;
            }
            remove => _jumpAnchorDropped -= value;
        }

        public PlayerShipConfig Config => _config;

        public SpaceCraft SpaceCraft => this;

        public float Health => HitPoints;

        public OrbitLogic Mover => OrbitLogic;

        public ShipHull ActiveHull => GetComponentInChildren<ShipHull>();

        public BuildSocketController BuildSocketController => GetComponentInChildren<BuildSocketController>();

        public ScanComponent ScanComponent => GetComponentInChildren<ScanComponent>();

        /// <summary>
        /// The moving platform the crew ship carries its interior on.
        /// </summary>
        public Gameplay.SpacePlatforms.MovingSpacePlatform spacePlatform => GetComponentInChildren<Gameplay.SpacePlatforms.MovingSpacePlatform>();

        /// <summary>
        /// True while the ship exists and has hit points left.
        /// </summary>
        public bool IsAlive => !IsDestroyed && !IsBeingDestroyed && HitPoints > 0f;

        public Gameplay.Ship.ShipLightController LightController => GetComponentInChildren<Gameplay.Ship.ShipLightController>();

        /// <summary>
        /// The ship's fixed resource sockets, gathered once.
        /// </summary>
        public CarryablesSocketShelf CoreResourceShelf
        {
            get
            {
                if (_coreResourceShelf == null)
                {
                    _coreResourceShelf = new CarryablesSocketShelf { CachedFixedSockets = CarryablesSocket.GetCarryablesFixedSockets(gameObject) };
                }
                return _coreResourceShelf;
            }
        }

        /// <summary>
        /// True when no void jump is under way, so the ship can start one.
        /// </summary>
        public bool IsVoidJumpReady()
        {
            var state = ControlledVoidJumpSystem != null ? ControlledVoidJumpSystem.ActiveState : null;
            return state == null || state is VoidJumpInactive;
        }

        public void DisableShields()
        {
            var shields = GetComponentInChildren<ShieldSystem>();
            if (shields != null)
            {
                shields.DisableAllShields();
            }
        }

        /// <summary>
        /// Puts a loadout payload into <paramref name="socket"/>; a missing socket takes nothing.
        /// </summary>
        public void AddPayloadToSocket<TPayload>(TPayload payload, CarryablesSocket socket, bool replace = false)
        {
            if (socket == null || payload == null) return;
            if (!replace && _socketPayloads.ContainsKey(socket)) return;
            _socketPayloads[socket] = payload;
        }
    }
}
