using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Client.Ship.Hull
{
    /// <summary>
    /// The flash reasons of a location: each flashes for its length (or until removed), and the
    /// warning signal slot holds the longest flash still to run. The location's alarm is toggled
    /// by its oxygen and pressure.
    /// </summary>
    public partial class LocationLightState
    {
        private readonly Dictionary<FlashReason, float> _flashReasons = new Dictionary<FlashReason, float>();

        /// <summary>
        /// A state for no particular room; with the default reason it starts on the normal
        /// lighting event.
        /// </summary>
        public LocationLightState(bool addDefaultReason) : this((Gameplay.Atmosphere.Room)null)
        {
            if (addDefaultReason)
            {
                lastLightEvent = LightEvent.DefaultEvent;
            }
        }

        /// <summary>
        /// The reasons flashing now, with the seconds each has left (infinity: until removed).
        /// </summary>
        public IReadOnlyDictionary<FlashReason, float> FlashReasons => _flashReasons;

        /// <summary>
        /// The location's alarm lights are on (switched by <see cref="Toggle"/>).
        /// </summary>
        public bool IsPowered { get; private set; }

        /// <summary>
        /// The location is lit as breached: its alarm lights are on (the same toggle).
        /// </summary>
        public bool AtmosphereBreached => IsPowered;

        public void Toggle()
        {
            IsPowered = !IsPowered;
        }

        public void AddFlashReason(FlashReason reason, float? flashLength)
        {
            _flashReasons[reason] = flashLength ?? float.PositiveInfinity;
            UpdateWarningSignal();
        }

        public void RemoveFlashReason(FlashReason reason)
        {
            if (_flashReasons.Remove(reason))
            {
                UpdateWarningSignal();
            }
        }

        /// <summary>
        /// Runs the flashes on by <paramref name="deltaTime"/>; a flash whose time is up ends.
        /// </summary>
        public void UpdateFlashTimers(float deltaTime)
        {
            foreach (FlashReason reason in _flashReasons.Keys.ToArray())
            {
                float left = _flashReasons[reason] - deltaTime;
                if (left > 0f)
                {
                    _flashReasons[reason] = left;
                }
                else
                {
                    _flashReasons.Remove(reason);
                }
            }

            UpdateWarningSignal();
        }

        private void UpdateWarningSignal()
        {
            FlashTimer[0] = _flashReasons.Count > 0 ? _flashReasons.Values.Max() : 0f;
        }
    }
}
