using System;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The client loop's state changes as the music triggers listen for them: the local game
    /// loop's own change event.
    /// </summary>
    public static class GameLoopStateMachineController
    {
        /// <summary>
        /// Raised with the old and new state whenever the local state changes.
        /// </summary>
        public static event Action<IState, IState> OnLocalGameStateChanged
        {
            add => GameLoopState.OnLocalGameStateChanged += value;
            remove => GameLoopState.OnLocalGameStateChanged -= value;
        }
    }
}
