using System;

namespace Gameplay.Power
{
    public partial class PowerSystem
    {
        /// <summary>
        /// The system seen as one power cell: off while the system is off, overloaded or browned
        /// out while more power is used than generated (overload where the system allows it),
        /// else working.
        /// </summary>
        public class Cell
        {
            private readonly PowerSystem _system;

            public Cell(PowerSystem system)
            {
                _system = system;
            }

            public global::Gameplay.Power.PowerState State
            {
                get
                {
                    if (!_system.IsOn.Get())
                    {
                        return global::Gameplay.Power.PowerState.Off;
                    }

                    if (_system.PowerUsed() > _system.PowerGenerated())
                    {
                        return _system.AllowsOverload ? global::Gameplay.Power.PowerState.Overload : global::Gameplay.Power.PowerState.Brownout;
                    }

                    return global::Gameplay.Power.PowerState.Working;
                }
            }
        }

        private Cell _powerCell;
        private Action _powerDrawsChanged;
        private bool _watchingDraws;

        public Cell PowerCell => _powerCell ??= new Cell(this);

        /// <summary>
        /// Raised whenever a drain or a drain user is attached or removed, or the power state is refreshed.
        /// </summary>
        public event Action OnPowerDrawsChanged
        {
            add
            {
                WatchDraws();
                _powerDrawsChanged += value;
            }
            remove
            {
                _powerDrawsChanged -= value;
            }
        }

        private void WatchDraws()
        {
            if (_watchingDraws)
            {
                return;
            }

            _watchingDraws = true;
            OnDrainAttached += (propagator, drain) => _powerDrawsChanged?.Invoke();
            OnDrainRemoved += (propagator, drain) => _powerDrawsChanged?.Invoke();
            OnDrainUserAttached += (drain, user) => _powerDrawsChanged?.Invoke();
            OnDrainUserRemoved += (drain, user) => _powerDrawsChanged?.Invoke();
            OnPowerStateRefresh += () => _powerDrawsChanged?.Invoke();
        }
    }
}
