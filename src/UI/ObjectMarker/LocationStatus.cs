using System;
using UnityEngine;

namespace Gameplay.Location
{
    /// <summary>
    /// Whether a location is open to the crew.
    /// </summary>
    public enum LocationStatus
    {
        Closed,
        Open
    }

    /// <summary>
    /// The status of a location, telling listeners the old and new status when it changes.
    /// </summary>
    [Serializable]
    public class LocationState
    {
        [SerializeField]
        private LocationStatus _value = LocationStatus.Closed;

        public event Action<LocationStatus, LocationStatus> Changed;

        public LocationStatus Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                var old = _value;
                _value = value;
                Changed?.Invoke(old, value);
            }
        }

        public bool IsOpen => _value == LocationStatus.Open;
    }
}
