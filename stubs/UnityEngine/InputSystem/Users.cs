// Stand-in for the Input System package (UnityEngine.InputSystem.Users): users paired with devices, kept as data.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem.Users
{
    /// <summary>What changed about a user, as reported by <see cref="InputUser.onChange"/>.</summary>
    public enum InputUserChange
    {
        Added,
        Removed,
        DevicePaired,
        DeviceUnpaired,
        DeviceLost,
        DeviceRegained,
        AccountChanged,
        AccountNameChanged,
        AccountSelectionInProgress,
        AccountSelectionCanceled,
        AccountSelectionComplete,
        ControlSchemeChanged,
        ControlsChanged
    }

    /// <summary>Options for <see cref="InputUser.PerformPairingWithDevice"/>.</summary>
    [Flags]
    public enum InputUserPairingOptions
    {
        None = 0,
        ForcePlatformUserAccountSelection = 1 << 0,
        ForceNoPlatformUserAccountSelection = 1 << 1,
        UnpairCurrentDevicesFromUser = 1 << 3
    }

    /// <summary>A local user: an id, its paired devices, its actions and control scheme.</summary>
    public struct InputUser : IEquatable<InputUser>
    {
        private static readonly List<UserData> s_Users = new List<UserData>();
        private static uint s_NextId = 1;
        private readonly uint m_Id;

        private InputUser(uint id)
        {
            m_Id = id;
        }

        private sealed class UserData
        {
            public uint id;
            public readonly List<InputDevice> devices = new List<InputDevice>();
            public IInputActionCollection actions;
            public InputControlScheme? controlScheme;
        }

        public static event Action<InputUser, InputUserChange, InputDevice> onChange;

        /// <summary>
        /// In this stub this value is only stored and no device activity is watched. In Unity, a
        /// value above zero makes the system report input coming from unpaired devices.
        /// </summary>
        public static int listenForUnpairedDeviceActivity { get; set; }

        public static ReadOnlyArray<InputUser> all
        {
            get
            {
                var users = new InputUser[s_Users.Count];
                for (var i = 0; i < users.Length; ++i)
                {
                    users[i] = new InputUser(s_Users[i].id);
                }
                return new ReadOnlyArray<InputUser>(users);
            }
        }

        private UserData Data
        {
            get
            {
                var id = m_Id;
                return s_Users.Find(u => u.id == id);
            }
        }

        public bool valid => m_Id != 0 && Data != null;
        public uint id => m_Id;
        public int index
        {
            get
            {
                var id = m_Id;
                return s_Users.FindIndex(u => u.id == id);
            }
        }
        public ReadOnlyArray<InputDevice> pairedDevices => new ReadOnlyArray<InputDevice>(Data?.devices.ToArray() ?? Array.Empty<InputDevice>());
        public IInputActionCollection actions => Data?.actions;
        public InputControlScheme? controlScheme => Data?.controlScheme;

        public static InputUser PerformPairingWithDevice(InputDevice device, InputUser user = default, InputUserPairingOptions options = InputUserPairingOptions.None)
        {
            var data = user.Data;
            if (data == null)
            {
                data = new UserData { id = s_NextId++ };
                s_Users.Add(data);
                user = new InputUser(data.id);
                onChange?.Invoke(user, InputUserChange.Added, null);
            }
            if ((options & InputUserPairingOptions.UnpairCurrentDevicesFromUser) != 0)
            {
                user.UnpairDevices();
            }
            // A null device is skipped here, and a new user is still created. Unity throws
            // ArgumentNullException when the device is null.
            if (device != null && !data.devices.Contains(device))
            {
                data.devices.Add(device);
                onChange?.Invoke(user, InputUserChange.DevicePaired, device);
            }
            return user;
        }

        public static InputUser? FindUserPairedToDevice(InputDevice device)
        {
            var data = s_Users.Find(u => u.devices.Contains(device));
            return data == null ? (InputUser?)null : new InputUser(data.id);
        }

        public void AssociateActionsWithUser(IInputActionCollection actions)
        {
            var data = Data ?? throw new InvalidOperationException("Invalid user");
            // This only stores the collection. Unity also restricts the actions to the user's
            // paired devices.
            data.actions = actions;
            onChange?.Invoke(this, InputUserChange.ControlsChanged, null);
        }

        public void ActivateControlScheme(string schemeName)
        {
            var data = Data ?? throw new InvalidOperationException("Invalid user");
            // This builds a scheme that carries only the name, without looking it up in the user's
            // actions. Unity finds the named scheme in the associated actions and throws when it
            // is missing.
            data.controlScheme = string.IsNullOrEmpty(schemeName) ? (InputControlScheme?)null : new InputControlScheme(schemeName);
            onChange?.Invoke(this, InputUserChange.ControlSchemeChanged, null);
        }

        public void UnpairDevice(InputDevice device)
        {
            var data = Data;
            if (data != null && data.devices.Remove(device))
            {
                onChange?.Invoke(this, InputUserChange.DeviceUnpaired, device);
            }
        }

        public void UnpairDevices()
        {
            var data = Data;
            if (data == null)
            {
                return;
            }
            foreach (var device in data.devices.ToArray())
            {
                UnpairDevice(device);
            }
        }

        public void UnpairDevicesAndRemoveUser()
        {
            UnpairDevices();
            var data = Data;
            if (data != null)
            {
                s_Users.Remove(data);
                onChange?.Invoke(this, InputUserChange.Removed, null);
            }
        }

        public bool Equals(InputUser other) => m_Id == other.m_Id;

        public override bool Equals(object obj) => obj is InputUser other && Equals(other);

        public override int GetHashCode() => (int)m_Id;

        public static bool operator ==(InputUser left, InputUser right) => left.m_Id == right.m_Id;

        public static bool operator !=(InputUser left, InputUser right) => left.m_Id != right.m_Id;

        public override string ToString() => valid ? $"User #{index}" : "<Invalid>";
    }
}
