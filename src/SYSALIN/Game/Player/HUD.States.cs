using System;
using UI.MainHUD;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// HUD's state machine: which HUD state, and so which groups of HUD elements, is up.
    /// </summary>
    public partial class HUD
    {
        public readonly HUDStateMachine HUDStateMachine = new HUDStateMachine();
    }

    /// <summary>
    /// The HUD's current state; raises OnStateChanged when another state takes its place.
    /// </summary>
    public class HUDStateMachine
    {
        /// <summary>
        /// One state of the HUD: the groups of elements it shows.
        /// </summary>
        public class State
        {
            public HUDGroup Groups;
        }

        private State _currentState = new State();

        public event Action<State> OnStateChanged;

        public State CurrentState
        {
            get => _currentState;
            set
            {
                if (_currentState == value)
                {
                    return;
                }

                _currentState = value ?? new State();
                OnStateChanged?.Invoke(_currentState);
            }
        }
    }
}
