using System;

namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameStateMachine
    {
        /// <summary>
        /// The category of the current state: the class its state class derives from; null when
        /// there is no current state.
        /// </summary>
        public Type StateCategoryInfo()
        {
            return CurrentState?.GetType().BaseType;
        }
    }
}
