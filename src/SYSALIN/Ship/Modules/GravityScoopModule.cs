/*
 * Switches a carryable attractor on or off from three conditions: whether the client has a game
 * session sector, whether the module has power, and whether every socket already holds a
 * carryable. Start subscribes to power changes, socket acquire and remove, attractor captures,
 * sector entry and void entry. It then seeds both flags from the current state and calls
 * UpdateAttractor once. Every later event leads back to UpdateAttractor, the only place the
 * attractor is enabled or disabled. The UnityEvents pass captures and the disabled state on to
 * scene listeners.
 */
using System;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    public class GravityScoopModule : CellModule, IHasDoorway
    {
        /// <summary>
        /// Raised when the scoop has started in its ship: its attractor then takes the platform
        /// it stands on and the sockets below the scoop.
        /// </summary>
        public event Action OnDoorwayBecameReady;

        /// <summary>
        /// Invoked once for each capture the attractor reports; the carrier and carryable arguments
        /// are not passed on.
        /// </summary>
        public UnityEvent OnItemCaptured;

        /// <summary>
        /// Invoked through AttractorSocketsFull, which UpdateAttractor calls whenever it disables
        /// the attractor because power or the sector is missing.
        /// </summary>
        public UnityEvent OnSocketsFull;

        public UnityEvent OnSocketsNotFull;
        
        [SerializeField]
        public CarryableAttractor CarryableAttractor;

        /// <summary>
        /// True while the client has a sector: seeded in Start from GameSessionSector.ClientSector,
        /// set true on sector entry and set false on void entry.
        /// </summary>
        public bool _hasGameSessionSector;

        /// <summary>
        /// Mirrors the module's power: seeded from IsOn in Start and updated by
        /// OnPowerStateChanged.
        /// </summary>
        public bool _hasPower;

        public override void OnEnable()
        {
            base.OnEnable();
        }

        public override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Tells its attractor that the scoop is ready, then follows the module's power, the
        /// sectors the ship enters and its void entries, its sockets and the attractor's
        /// captures; then sets the attractor for the state now.
        /// </summary>
        public override void Start()
        {
            base.Start();
            // Raised before any subscription is made, so listeners get it before the attractor's
            // state is first set.
            OnDoorwayBecameReady?.Invoke();
            base.OnPowerStateChanged += OnPowerStateChanged;
            CarryableAttractor.ItemCapturedDetailed += AttractorItemCaptured;
            foreach (CarryablesSocket socket in CarryablesSockets)
            {
                socket.OnAcquireCarryable += OnAcquireCarryable;
                socket.OnRemoveCarryable += OnRemoveCarryable;
            }

            // The ship or its void jump system may be absent; then void entry is not followed, and
            // only sector entry changes the sector flag.
            var ship = GetComponentInParent<SYSALIN.Space.PlayerControlledShip>();
            var voidJumpSystem = ship != null ? ship.ControlledVoidJumpSystem : null;
            if (voidJumpSystem != null)
            {
                // Void entry counts as leaving the sector; null is passed because OnSectorExited
                // ignores its argument.
                voidJumpSystem.OnVoidEntered += () => OnSectorExited(null);
            }
            // Static event; OnDestroy removes this handler, and it is the only subscription Start
            // undoes.
            SectorController.OnSectorEntered += OnSectorEntered;

            // Seeding from the current state makes the first UpdateAttractor correct even if no
            // event ever fires.
            _hasGameSessionSector = GameSessionSector.ClientSector != null;
            _hasPower = IsOn;
            UpdateAttractor();
        }

        public void AttractorSocketsFull()
        {
            if (OnSocketsFull != null)
                OnSocketsFull.Invoke();
        }
        
        public void AttractorItemCaptured(Gameplay.Carryables.ICarrier newCarrier, CarryableObject carryable, Gameplay.Carryables.ICarrier oldCarrier)
        {
            if (OnItemCaptured != null)
                OnItemCaptured.Invoke();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            SectorController.OnSectorEntered -= OnSectorEntered;
        }

        public void OnRemoveCarryable(Gameplay.Carryables.ICarrier arg1, CarryableObject arg2)
        {
            UpdateAttractor();
        }

        public void OnAcquireCarryable(Gameplay.Carryables.ICarrier carrier, CarryableObject carryable, Gameplay.Carryables.ICarrier previousCarrier)
        {
            // While unpowered, acquiring a carryable leaves the attractor as it is, whereas a
            // removal always re-evaluates it.
            if (_hasPower)
            {
                UpdateAttractor();
            }
        }

        public void OnPowerStateChanged(bool powerEnabled)
        {
            _hasPower = powerEnabled;
            UpdateAttractor();
        }

        public void OnSectorExited(GameSessionSector sector)
        {
            _hasGameSessionSector = false;
            
            UpdateAttractor();
        }

        public void OnSectorEntered(GameSessionSector sector)
        {
            _hasGameSessionSector = true;
            
            UpdateAttractor();
        }

        /// <summary>
        /// Enables the attractor only when there is both a sector and power, and then only while
        /// some socket has room. For example, with a sector, power and 2 of 3 sockets full, it is
        /// enabled; filling the third disables it. Any other combination disables it and raises
        /// OnSocketsFull.
        /// </summary>
        public void UpdateAttractor()
        {
            if (_hasGameSessionSector)
            {
                if (_hasPower)
                {
                    CarryableAttractor.SetEnabled(AreSocketsFull() == false);
                }
                else
                {
                    CarryableAttractor.SetEnabled(false);
                    AttractorSocketsFull();
                }
            }
            else
            {
                CarryableAttractor.SetEnabled(false);
                AttractorSocketsFull();
            }
        }
        
        /// <summary>
        /// True when every socket is full; with no sockets at all it returns true, so the attractor
        /// stays off.
        /// </summary>
        public bool AreSocketsFull()
        {
            foreach (CarryablesSocket socketAndCarryable in CarryablesSockets)
            {
                if (!socketAndCarryable.IsFull)
                {
                    return false;
                }
            }
            
            return true;
        }
    }
}
