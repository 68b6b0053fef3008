namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Concrete singleton for the game loop; all behaviour lives in the base class. Paused holds the
    /// flow where it is: a TransitionIfValid is refused until the flow is resumed.
    /// </summary>
    public partial class GameStateMachine : AbstractStateMachine<GameStateMachine>
    {
        public static GameStateMachine Current => Instance;

        public bool Paused { get; set; }

        /// <summary>
        /// Changes to the state of type TU when the flow is not paused and such a state is registered.
        /// </summary>
        public bool TransitionIfValid<TU>() where TU : IState
        {
            if (Paused || GetState<TU>() == null) return false;
            ChangeState<TU>();
            return true;
        }

        public void TransitionTo<TU>() where TU : IState
        {
            ChangeState<TU>();
        }
    }
}
