using System;
using UnityEngine.Events;

namespace Gameplay.Power
{
    /// <summary>
    /// The drain's power state as its users follow it: whether it is powered, listeners of its
    /// changes, and whether it is connected to a power system.
    /// </summary>
    public partial class PowerDrain
    {
        /// <summary>
        /// Kept with the dungeon level when the drain leaves its power system.
        /// </summary>
        [NonSerialized] public bool PersistToDungeonLevel;

        /// <summary>
        /// Raised with the new state whenever the drain is switched on or off.
        /// </summary>
        public event Action<bool> PowerStateChanged
        {
            add => IsOn.ReactToChange(value);
            remove => IsOn.UnregisterReaction(value);
        }

        private UnityEvent<bool> _onIsOnStateChanged;
        private Func<bool, bool, bool> _addedToPowerSystemChanged;
        private Func<bool, bool, bool> _allowChange;
        private bool? _lastReportedState;

        /// <summary>
        /// Raised with the new state whenever the drain is switched on or off.
        /// </summary>
        public UnityEvent<bool> onIsOnStateChanged
        {
            get
            {
                if (_onIsOnStateChanged == null)
                {
                    _onIsOnStateChanged = new UnityEvent<bool>();
                    IsOn.ReactToChange(_onIsOnStateChanged.Invoke);
                }

                return _onIsOnStateChanged;
            }
        }

        /// <summary>
        /// True while the drain is connected to a power system and on.
        /// </summary>
        public bool AddedToPowerSystem => Propagator != null && IsOn.Get();

        /// <summary>
        /// A check asked on each change of the power state (old state, new state) that answers
        /// true to prevent the change; setting it replaces the check set before.
        /// </summary>
        public Func<bool, bool, bool> AddedToPowerSystemChanged
        {
            get => _addedToPowerSystemChanged;
            set
            {
                if (_allowChange != null)
                {
                    IsOn.UnregisterCondition(_allowChange);
                    _allowChange = null;
                }

                _addedToPowerSystemChanged = value;
                if (value != null)
                {
                    _allowChange = (oldState, newState) => !value(oldState, newState);
                    IsOn.Register(_allowChange);
                }
            }
        }

        /// <summary>
        /// True when the power state differs from the one seen at the last ask.
        /// </summary>
        public bool StatusChanged
        {
            get
            {
                bool current = IsOn.Get();
                bool changed = _lastReportedState != current;
                _lastReportedState = current;
                return changed;
            }
        }

        public bool IsPowered()
        {
            return IsOn.Get();
        }

        public void AddPowerStateChangeListener(Action<bool> listener)
        {
            IsOn.ReactToChange(listener);
        }

        public void RemovePowerStateChangeListener(Action<bool> listener)
        {
            IsOn.UnregisterReaction(listener);
        }
    }
}
