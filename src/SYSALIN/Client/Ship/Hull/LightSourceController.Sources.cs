using System.Collections.Generic;
using Gameplay.Atmosphere;
using SYSALIN.Client;
using SYSALIN.Network;

namespace SYSALIN.Client.Ship.Hull
{
    public partial class LightSourceController
    {
        private LocationLightState _sharedLocationState;

        /// <summary>
        /// The light sources registered with this controller.
        /// </summary>
        public readonly List<PoweredLightSource> registeredLightSources = new List<PoweredLightSource>();

        /// <summary>
        /// The state shared by all rooms of the ship; made on first use, for no particular room.
        /// </summary>
        public LocationLightState LocationState => _sharedLocationState ??= new LocationLightState(null);

        private readonly HashSet<LocationLightState> _alarmingLocations = new HashSet<LocationLightState>();

        private float _alarmCycleTime;

        /// <summary>
        /// A damage flash, for its own length.
        /// </summary>
        public void AddFlashReason(Room room, FlashReasonDMG reason)
        {
            AddFlashReason(room, FlashReason.Damage, reason.flashLength);
        }

        /// <summary>
        /// Switches the room's alarm lights, and tells its lights.
        /// </summary>
        public void Toggle(Room room)
        {
            LocationLightState state = GetOrAddLocationState(room);
            state.Toggle();
            SendLightEvent(state, state.IsPowered ? LightEvent.AlarmStarted : LightEvent.AlarmEnded);
        }

        /// <summary>
        /// Tells every registered light of every location.
        /// </summary>
        public void SendLightEvent(LightEvent lightEvent)
        {
            foreach (var roomState in locationStates)
            {
                SendLightEvent(roomState.Value, lightEvent);
            }
        }

        public void SendLightEvent(LocationLightState state, LightEvent lightEvent)
        {
            state.lastLightEvent = lightEvent;
            foreach (ILightSourceReceiver receiver in new List<ILightSourceReceiver>(state.LightSources))
            {
                receiver.OnLightEvent(lightEvent);
            }
        }

        /// <summary>
        /// The rooms' and the ship's events the lights react to, heard on the model and view buses
        /// until this controller is destroyed.
        /// </summary>
        public void ListenToBuses()
        {
            ModelEventBus modelEventBus = FindObjectOfType<ModelEventBus>();
            if (modelEventBus != null)
            {
                modelEventBus.OnRoomFatallyDamaged?.Listen(OnRoomFatallyDamaged, _listeners);
                modelEventBus.OnPowerBreakerFlipped?.Listen(OnPowerBreakerFlipped, _listeners);
                modelEventBus.OnRoomOxygenLevelChanged?.Listen(OnOxygenLevelChanged, _listeners);
                modelEventBus.OnRoomPressureChanged?.Listen(OnRoomPressureChanged, _listeners);
            }

            ViewEventBus viewEventBus = ViewEventBus.Instance != null ? ViewEventBus.Instance : FindObjectOfType<ViewEventBus>();
            if (viewEventBus != null)
            {
                viewEventBus.OnPlayerShipDangerState?.Listen(OnPlayerShipDangerState, _listeners);
                viewEventBus.OnSilentModeChanged?.Listen(OnSilentModeChanged, _listeners);
            }
        }

        public void RegisterLightSource(PoweredLightSource lightSource)
        {
            if (lightSource == null || registeredLightSources.Contains(lightSource))
            {
                return;
            }

            registeredLightSources.Add(lightSource);
            Register(lightSource._room, lightSource);
        }
    }
}
