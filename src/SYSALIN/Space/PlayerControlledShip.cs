using System;
using System.Collections.Generic;
using Gameplay.Defects;
using Gameplay.Power;
using Gameplay.Ship.VoidJump;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The crew's ship: the spacecraft that the players fly, with its modules, power and void
    /// jump systems, defects and the void jump state that the HUD and the session follow.
    /// </summary>
    public partial class PlayerControlledShip : SpaceCraft
    {
        /// <summary>
        /// The local players' ship: the first one awake, until it is destroyed.
        /// </summary>
        public static PlayerControlledShip Instance { get; private set; }

        public static PlayerControlledShip LocalPlayerShip => Instance;

        /// <summary>
        /// Raised for every ship whose void jump state changes: the ship, the new state, the
        /// state before.
        /// </summary>
        public static event Action<PlayerControlledShip, VoidJumpState, VoidJumpState> OnVoidJumpStateChanged;

        /// <summary>
        /// Raised on this ship when its void jump state changes, with the new state.
        /// </summary>
        public event Action<VoidJumpState> VoidJumpStateChanged;

        public event Action<CellModule> OnModuleAdded;
        public event Action<CellModule> OnModuleRemoved;

        [SerializeField] public string shipName;
        [SerializeField] public DefectDamageController defectController;

        /// <summary>
        /// True while nobody is aboard and the ship waits docked or adrift.
        /// </summary>
        public bool ShipIsDormant;

        /// <summary>
        /// How loudly the ship shows on enemy scans, from 0 (silent) up.
        /// </summary>
        public float SignatureLevel;

        /// <summary>
        /// Seconds the current void jump state has left to run.
        /// </summary>
        public double VoidJumpTimer;

        private readonly List<CellModule> _shipModules = new List<CellModule>();
        private VoidJumpSystem _voidJumpSystem;
        private PowerSystem _powerSystem;

        public VoidJumpState CurrentVoidJumpState { get; private set; }

        public bool IsLocalPlayer => Instance == this;

        public IReadOnlyList<CellModule> ShipModules => _shipModules;

        public VoidJumpSystem ControlledVoidJumpSystem
        {
            get
            {
                if (_voidJumpSystem == null) _voidJumpSystem = GetComponentInChildren<VoidJumpSystem>();
                return _voidJumpSystem;
            }
        }

        public PowerSystem ControlledPowerSystem
        {
            get
            {
                if (_powerSystem == null) _powerSystem = GetComponentInChildren<PowerSystem>();
                return _powerSystem;
            }
        }

        public override void Awake()
        {
            base.Awake();
            if (Instance == null) Instance = this;
            var sessionScene = global::NetworkManager.LocalSceneRegistry.Get<SYSALIN.Ship.GameSessionScene>();
            if (Instance == this && sessionScene != null)
            {
                sessionScene.mainContext.shipState.shipObjectView = photonView;
            }
            SYSALIN.Ship.Modules.SpaceShipManager.NotifyPlayerControlledShipAlive();
        }

        public override void OnDestroy()
        {
            if (Instance == this) Instance = null;
            base.OnDestroy();
        }

        /// <summary>
        /// The crew's ship destroyed: the listeners of the player ship's death hear it.
        /// </summary>
        public override void TriggerDestroyEffects()
        {
            base.TriggerDestroyEffects();
            if (IsLocalPlayer) GameEvents.OnPlayerShipDeath.Invoke();
        }

        /// <summary>
        /// Adds a module to the ship (once) and tells the listeners.
        /// </summary>
        public void AddModule(CellModule module)
        {
            if (module == null || _shipModules.Contains(module)) return;
            _shipModules.Add(module);
            OnModuleAdded?.Invoke(module);
        }

        public void RemoveModule(CellModule module)
        {
            if (_shipModules.Remove(module)) OnModuleRemoved?.Invoke(module);
        }

        /// <summary>
        /// Moves the ship into a new void jump state; the listeners hear of it only when it changes.
        /// </summary>
        public void SetVoidJumpState(VoidJumpState state)
        {
            if (ReferenceEquals(state, CurrentVoidJumpState)) return;
            var previous = CurrentVoidJumpState;
            CurrentVoidJumpState = state;
            VoidJumpStateChanged?.Invoke(state);
            OnVoidJumpStateChanged?.Invoke(this, state, previous);
        }

        /// <summary>
        /// Hands the ship's name to <paramref name="onName"/>: the name set on it, or the object's.
        /// </summary>
        public void GetShipName(Action<string> onName)
        {
            onName?.Invoke(string.IsNullOrEmpty(shipName) ? name : shipName);
        }
    }
}
