using System;
using System.Collections.Generic;
using System.Text;
using Gameplay.Atmosphere;
using Gameplay.Power;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The module's state and links: its power system, room, socket provider, doors and charge
    /// cells, and how it reports a change of state.
    /// </summary>
    public partial class CellModule
    {
        [NonSerialized] public ModuleState _currentState = ModuleState.Off;

        /// <summary>
        /// Hit points of a module without a defect system.
        /// </summary>
        public float maxHitPoints = 100f;

        /// <summary>
        /// True while the module is still being built.
        /// </summary>
        [NonSerialized] public bool IsConstructing;

        /// <summary>
        /// The size of socket the module sits in.
        /// </summary>
        [SerializeField] public BuildSize socketType = BuildSize.Small;

        /// <summary>
        /// The module's charge cells.
        /// </summary>
        public List<ModuleCharge> Charges = new List<ModuleCharge>();

        [NonSerialized] public AbstractDoor[] _connectedDoors = Array.Empty<AbstractDoor>();

        /// <summary>
        /// The current game's channel told when a module's automatic cooling turns on or off;
        /// none outside a game.
        /// </summary>
        public SYSALIN.Network.Channel<CellModule, bool> onModuleAutoCoolingStateChanged =>
            SYSALIN.Game.ClientGame.Current?.ModelEventBus?.OnModuleAutoCoolingStateChanged;

        /// <summary>
        /// Switches the module on or off from its controls: records the state and turns the module's
        /// power drain and effector on or off.
        /// </summary>
        public void SetPowerState(bool isOn)
        {
            IsOn = isOn;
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
        /// Raised when the module turns on or off.
        /// </summary>
        public event Action<CellModule> StateChanged;

        /// <summary>
        /// Told true when the module turns on and false when it turns off.
        /// </summary>
        public Action<bool> OnPowerStateChanged;

        public BuildSize SocketType => socketType;

        /// <summary>
        /// The module's effect figures now.
        /// </summary>
        [SerializeField] public global::Client.Player.Interactions.EffectCore currentStats = new global::Client.Player.Interactions.EffectCore();

        public global::Client.Player.Interactions.EffectCore CurrentStats => currentStats;

        /// <summary>
        /// The power system the module draws from: the one above it in the hierarchy.
        /// </summary>
        public PowerSystem PowerSystem => GetComponentInParent<PowerSystem>();

        /// <summary>
        /// The module's path in the scene hierarchy, for log messages.
        /// </summary>
        public string GetFullHierarchyName()
        {
            var path = new StringBuilder(name);
            for (var parent = transform.parent; parent != null; parent = parent.parent)
            {
                path.Insert(0, parent.name + "/");
            }
            return path.ToString();
        }

        /// <summary>
        /// Finds the room the module stands in.
        /// </summary>
        public void RegisterWithRoom()
        {
            foreach (var collection in RoomCollection.s_roomCollections)
            {
                var found = collection != null ? collection.FindRoomAtPoint(transform.position) : null;
                if (found != null)
                {
                    Room = found;
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the socket provider on this module or below it, if none is set.
        /// </summary>
        public void RegisterSocketProvider()
        {
            if (_socketProvider == null)
            {
                _socketProvider = GetComponentInChildren<CarryablesSocketProvider>();
            }
        }

        /// <summary>
        /// Records the module's new state from its power drain and tells the listeners.
        /// </summary>
        public void OnStateChange()
        {
            var wasOn = _currentState == ModuleState.On;
            _currentState = PowerDrain != null && PowerDrain.enabled ? ModuleState.On : ModuleState.Off;
            if (!wasOn && _currentState == ModuleState.On)
            {
                poweredOnSince = Time.time;
            }
            StateChanged?.Invoke(this);
            OnPowerStateChanged?.Invoke(_currentState == ModuleState.On);
        }
    }
}
