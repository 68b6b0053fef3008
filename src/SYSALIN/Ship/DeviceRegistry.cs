using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Ship.Object;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The ship's devices by kind (weapons, oxygen tanks, navigation), each kind a group that
    /// tells its listeners when a lifeform's state changes through one of its devices (killed by
    /// a weapon, suffocating without a tank).
    /// </summary>
    public class DeviceRegistry
    {
        public static DeviceRegistry GlobalInstance { get; } = new DeviceRegistry();

        public readonly DeviceGroup Weapons = new DeviceGroup();
        public readonly DeviceGroup OxygenTanks = new DeviceGroup();
        public readonly DeviceGroup Navigations = new DeviceGroup();

        public DeviceGroup GetWeapons() => Weapons;

        public DeviceGroup GetOxygenTanks() => OxygenTanks;

        public DeviceGroup GetNavigations() => Navigations;
    }

    /// <summary>
    /// The registered devices of one kind and the listeners of lifeform state changes they cause.
    /// </summary>
    public class DeviceGroup : IEnumerable<object>
    {
        private readonly List<object> _devices = new List<object>();
        private Action<ILifeform, LifeState, DeathCause> _onStateChanged;

        public void Register(object device)
        {
            if (device != null && !_devices.Contains(device))
            {
                _devices.Add(device);
            }
        }

        public void Unregister(object device)
        {
            _devices.Remove(device);
        }

        /// <summary>
        /// Adds a listener of lifeform state changes caused through this kind of device.
        /// </summary>
        public void CallbackOnStateChanged(Action<ILifeform, LifeState, DeathCause> handler)
        {
            _onStateChanged += handler;
        }

        public void RemoveCallbackOnStateChanged(Action<ILifeform, LifeState, DeathCause> handler)
        {
            _onStateChanged -= handler;
        }

        public void NotifyStateChanged(ILifeform lifeform, LifeState state, DeathCause cause)
        {
            _onStateChanged?.Invoke(lifeform, state, cause);
        }

        public IEnumerator<object> GetEnumerator() => _devices.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
