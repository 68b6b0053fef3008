using System;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// The stack of states the player's screen is in: the game at the bottom, a menu pushed over
    /// it. Push enters a state and Pop returns to the one under it; OnStateStackChange tells
    /// listeners after each change, with true once the stack is back to the game alone.
    /// </summary>
    public class StateManager
    {
        /// <summary>
        /// GAME is the state while nothing is pushed.
        /// </summary>
        public enum State
        {
            GAME,
            MENU
        }

        public static StateManager Instance { get; } = new StateManager();

        public readonly List<State> _stack = new List<State>();

        public event Action<bool> OnStateStackChange;

        public State CurrentState => _stack.Count > 0 ? _stack[_stack.Count - 1] : State.GAME;

        public void Push(State state)
        {
            _stack.Add(state);
            OnStateStackChange?.Invoke(_stack.Count == 0);
        }

        /// <summary>
        /// Leaves the top state; with nothing pushed there is nothing to leave.
        /// </summary>
        public void Pop()
        {
            if (_stack.Count == 0)
                return;

            _stack.RemoveAt(_stack.Count - 1);
            OnStateStackChange?.Invoke(_stack.Count == 0);
        }
    }
}
