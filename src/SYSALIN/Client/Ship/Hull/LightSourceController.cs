using System;
using System.Collections.Generic;
using SYSALIN.Client.Combat;
using SYSALIN.Core;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.Atmosphere;
using Gameplay.Ship.VoidJump;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SYSALIN.Client.Ship.Hull
{
    /// <summary>
    /// Responsible for sending commands to light sources to control them
    /// </summary>
    public partial class LightSourceController : MonoBehaviour, ILightSourceController
    {
        /// <summary>
        /// Per-room light states with flash reasons, plus reactions to hits, tracking, pressure,
        /// oxygen and void jump states.
        /// </summary>
        [SerializeField] public float impulseChargeThreshold;
        [SerializeField] public float alarmCycleOnTime;
        [SerializeField] public float alarmCycleOffTime;
        [SerializeField] [Range(0f, 1f)] public float oxygenLevelTreshold;

        public LightEvent currentLightEvent;

        public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners = new();

        // register list for room to lightsources
        public readonly Dictionary<Room, LocationLightState> locationStates = new();

        // shipHull reference
        public ShipHull _hull;
        public SilentModeState _silentModeState;


        // used to check for damage changed
        public float _lastHitPoints;

        // references to player ships
        public PlayerControlledShip _playerShip;
        public VoidDriveModule _playerShipVoidDriveModule;

        // determined if local ship is cruising
        public bool _useImpulseLights;
        public float _powerBreakerWarning;

        // voidJumpSystem reference to gain info on VoidJump state
        public VoidJumpSystem voidJumpSystem;

        public void Awake()
        {
            _hull = GetComponent<ShipHull>();
            // Lights that started before this controller look for it again.
            Room.onControllerInitialized.Invoke();
        }

        public void OnDestroy()
        {
            _listeners.Clear();
        }

        public void PlayerShipHit(Damage damage)
        {
            AddFlashReason(_hull.info.Room, VoidJumpStateFlashReasons.playerShipHit, 3);
        }

        public void OnPlayerShipStartedBeingTracked()
        {
            AddFlashReason(_hull.info.Room, VoidJumpStateFlashReasons.playerShipTracked, 3);
        }

        public void Start()
        {
            // Needs a local player ship at Start. Without one, the GetComponent call below throws.
            _lastHitPoints = _hull.currentHitpoints;

            // store in local var to update player ship regularly
            _playerShip = NetworkWorld.GetLocalPlayerShip();
            _playerShipVoidDriveModule = _playerShip.GetComponent<VoidDriveModule>();

            // listen for player ship to damage
            _playerShip.onTakenDamage += PlayerShipHit;
            _hull.onWarnedOfPresence += OnPlayerShipStartedBeingTracked;

            if (voidJumpSystem == null)
                voidJumpSystem = _playerShip.ControlledVoidJumpSystem;
            ListenToBuses();
        }

        /// <summary>
        /// Sends the lights the event of the ship's jump stage (or silent mode) when it changes,
        /// counts down the breaker warning and runs the flashing locations.
        /// </summary>
        public void Update()
        {
            LightEvent previousEvent = currentLightEvent;
            if (voidJumpSystem != null)
                TriggerLightEvents();
            if (_silentModeState == SilentModeState.Active)
                currentLightEvent = LightEvent.SilentMode;
            if (currentLightEvent != previousEvent)
                SendLightEvent(currentLightEvent);

            if (_powerBreakerWarning > 0f)
            {
                _powerBreakerWarning = Mathf.Max(0f, _powerBreakerWarning - Time.deltaTime);
                SetGlobalFlashReason(_powerBreakerWarning > 0f, FlashReason.PowerBreaker);
            }

            UpdateFlashingLocations();
        }

        public void Register(Room room, ILightSourceReceiver receiver)
        {
            GetOrAddLocationState(room).LightSources.Add(receiver);
        }


        public void Unregister(Room room, ILightSourceReceiver receiver)
        {
            if (locationStates.TryGetValue(room, out var state))
                state.LightSources.Remove(receiver);
        }

        public void UpdateShipHitpoints()
        {
            // Compares the hitpoints exactly against the last stored value, and _lastHitPoints is
            // only set in Start.
            if (_hull.currentHitpoints == _lastHitPoints) return;

            if (_hull.currentHitpoints < _lastHitPoints)
            {
                // ship damaged!
            }
            else
            {
                // ship repaired
            }
        }
        
        /// <summary>
        /// Throws for rooms that have no state, unlike RemoveFlashReason, which ignores them.
        /// </summary>
        public void AddFlashReason(Room room, FlashReason reason, float? flashLength = null)
        {
            if (locationStates.TryGetValue(room, out var state))
                state.AddFlashReason(reason, flashLength);
            else
                throw new InvalidOperationException("Cannot add flash reason to non existent state");
        }

        [ContextMenu("Test Flash Reason DMG")]
        public void TestFlashReason()
        {
            AddFlashReason(_hull.info.Room, new FlashReasonDMG(1, 3));
        }

        public void OnRoomFatallyDamaged(Room room)
        {
            // The room flashes until it is repaired (its reason removed).
            GetOrAddLocationState(room).AddFlashReason(FlashReason.Damage, null);
        }
        
        [ContextMenu("Test Flash Reason Power Breaker")]
        public void OnPowerBreakerFlipped()
        {
            _powerBreakerWarning = FlashReasonPowerBreaker.TOTAL_FLASH_LENGTH;
        }

        //state change events
        public void OnPlayerShipDangerState(ShipDangerState shipDangerState)
        {
            if (shipDangerState == ShipDangerState.Raider ||
                shipDangerState == ShipDangerState.Elite)
            {
                SetGlobalFlashReason(true, FlashReason.EnemiesInOrbit);
            }
            else
            {
                SetGlobalFlashReason(false, FlashReason.EnemiesInOrbit);
            }
        }

        public void OnOxygenLevelChanged(Room room, float value)
        {
            // check if the room is impacted by oxygen level
            if (room.HasCategory(RoomCategory.Pressurized))
            {
                if (value < oxygenLevelTreshold)
                {
                    // Toggles only when the room is not powered and its oxygen is below the
                    // threshold. A room that is already powered is left as it is.
                    if (!GetOrAddLocationState(room).IsPowered)
                        this.Toggle(room);
                }
            }
        }
        public void OnRoomPressureChanged(Room room, float value)
        {
            // check if the room is impacted by pressure
            if (room.HasCategory(RoomCategory.HullAtmosphere))
            {
                // A breach starts at or below SAFE_PRESSURE_THRESHOLD. The room is toggled only
                // when its breached flag differs from the current pressure reading, which keeps
                // the toggles matched.
                if (value <= Gameplay.Atmosphere.Atmosphere.SAFE_PRESSURE_THRESHOLD)
                {
                    if (!GetOrAddLocationState(room).AtmosphereBreached)
                        this.Toggle(room);
                }
                else
                {
                    if (GetOrAddLocationState(room).AtmosphereBreached)
                        this.Toggle(room);
                }
            }
        }
        

        public void RemoveFlashReason(Room room, FlashReason reason)
        {
            // if room has no state, do nothing
            if (locationStates.TryGetValue(room, out var state))
                state.RemoveFlashReason(reason);
        }

        /// <summary>
        /// Adds or removes the reason for every room that has a state. Rooms with no state are
        /// skipped.
        /// </summary>
        public void SetGlobalFlashReason(bool shouldBeActive, FlashReason reason, float? flashLength = null)
        {
            if (shouldBeActive)
                foreach (var roomState in locationStates)
                    roomState.Value.AddFlashReason(reason, flashLength);
            else
                foreach (var roomState in locationStates)
                    roomState.Value.RemoveFlashReason(reason);
        }


        public LocationLightState GetOrAddLocationState(Room room)
        {
            // if room is missing from locationState return a new one to avoid nullref exceptions
            if (!locationStates.TryGetValue(room, out var locationState))
            {
                // New states start with a default reason, so a room that has not been seen gets
                // the normal lighting.
                locationState = new LocationLightState(addDefaultReason: true);
                locationStates.Add(room, locationState);
            }

            return locationState;
        }

        public LightEvent ReactionToPlayerShipVoidJumpState()
        {
            // Any void jump state not listed here falls back to DefaultEvent.
            switch (voidJumpSystem.voidJumpState)
            {
                case VoidJumpState.Cooldown:
                    {
                        // trigger on head to turn on red arrows flashing red
                        return LightEvent.CooldownStateEvent;
                    }

                case VoidJumpState.JumpToRegion:
                    {
                        // trigger on head to turn on red arrows flashing red

                        return LightEvent.JumpToRegionStateEvent;
                    }

                case VoidJumpState.WaitingForContract:
                    {
                        // trigger one time extra long stream of cyan blue arrows moving to left & right side 
                        // one other time to turn them off on jump
                        // darken imapulse engine room

                        return LightEvent.WaitingForContractStateEvent;
                    }


                case VoidJumpState.WaitingForConfirmation:
                    {
                        // When clicked, flash blue and green on the right side panel, then flashing stationary arrows blue/green (1 one time cycle only)

                        return LightEvent.WaitingForConfirmationStateEvent;
                    }

                case VoidJumpState.WaitingForCrew:
                    {
                        // Blue right panel -> flashing stationary arrows blue/green (1 one time cycle only)
                        return LightEvent.WaitingForCrewStateEvent;
                    }


                case VoidJumpState.ChargingCapacitor:
                    {
                        // trigger to bring back imapulse engine light to normal, turn on cyan arrows moving left and right
                        return LightEvent.ChargingCapacitorStateEvent;
                    }

                case VoidJumpState.WindToTransit:
                    {
                        // cyan arrows
                        return LightEvent.WindToTransitStateEvent;
                    }

                case VoidJumpState.VoidTransit:
                    {
                        // cyan arrows
                        return LightEvent.VoidTransitStateEvent;
                    }

                case VoidJumpState.WaitingForPlayerToEnterVoidJumpPod:
                    {
                        // cyan arrows
                        return LightEvent.WaitingForPlayerToEnterVoidJumpPodStateEvent;
                    }

                case VoidJumpState.VoidJumpPodTransit:
                    {
                        // cyan arrows
                        return LightEvent.VoidJumpPodTransitStateEvent;
                    }
            }

            return LightEvent.DefaultEvent;
        }

        public void TriggerLightEvents()
        {
            if (voidJumpSystem == null)
            {
                Debug.LogWarning(this.gameObject.name + " doesn't have a voidjumpsystem.");
                return;
            }

            LightEvent lightEvent = ReactionToPlayerShipVoidJumpState();

            currentLightEvent = lightEvent;
        }

        /// <summary>
        /// The power counts as off while the ship's engine events are playing.
        /// </summary>
        public bool IsShipPowerOn()
        {
            if (_playerShip.engineEvents.IsPlaying())
                return false;

            return true;
        }

        public void OnSilentModeChanged(SilentModeState state)
        {
            _silentModeState = state;
        }

        /// <summary>
        /// Runs each location's flashes on: a location whose warning starts or ends tells its
        /// lights (AlarmStarted, AlarmEnded), and while any location warns, every light follows
        /// the alarm cycle (alarmCycleOnTime on, alarmCycleOffTime off).
        /// </summary>
        public void UpdateFlashingLocations()
        {
            bool anyWarning = false;
            foreach (var roomState in locationStates)
            {
                LocationLightState state = roomState.Value;
                state.UpdateFlashTimers(Time.deltaTime);
                if (state.IsWarningSignalActive != _alarmingLocations.Contains(state))
                {
                    if (state.IsWarningSignalActive)
                        _alarmingLocations.Add(state);
                    else
                        _alarmingLocations.Remove(state);
                    SendLightEvent(state, state.IsWarningSignalActive ? LightEvent.AlarmStarted : LightEvent.AlarmEnded);
                }

                anyWarning |= state.IsWarningSignalActive;
            }

            if (!anyWarning)
            {
                _alarmCycleTime = 0f;
                LocationState.AlarmCycle = 0f;
                return;
            }

            float period = alarmCycleOnTime + alarmCycleOffTime;
            _alarmCycleTime = period > 0f ? (_alarmCycleTime + Time.deltaTime) % period : 0f;
            LocationState.AlarmCycle = _alarmCycleTime < alarmCycleOnTime || period <= 0f ? 1f : 0f;
        }
    }
}
