using System;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// The jump system's state read as on or off: on while a jump is under way, off while it is
        /// inactive.
        /// </summary>
        public class VoidStateMachine
        {
            private readonly VoidJumpSystem _system;
            private Action<bool> _onStateChanged;
            private bool _watching;

            public VoidStateMachine(VoidJumpSystem system)
            {
                _system = system;
            }

            public bool IsOn => _system.CurrentState != null && _system.CurrentState.StateKind != VoidJumpStateKind.Inactive;

            /// <summary>
            /// Raised with IsOn after each change of the jump state.
            /// </summary>
            public event Action<bool> OnStateChanged
            {
                add
                {
                    if (!_watching)
                    {
                        _watching = true;
                        _system.OnVoidJumpStateEnter += _ => _onStateChanged?.Invoke(IsOn);
                    }

                    _onStateChanged += value;
                }
                remove => _onStateChanged -= value;
            }
        }

        private VoidStateMachine _voidStateMachine;

        public VoidStateMachine voidStateMachine => _voidStateMachine ??= new VoidStateMachine(this);
    }
}
