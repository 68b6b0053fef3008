namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The local player's state while the player lives in the game.
    /// </summary>
    public class PlayerIsAliveState : IState
    {
        public void OnEnter(IState previousState)
        {
        }

        public void OnExit(IState nextState)
        {
        }

        public void OnInit()
        {
        }

        public void UpdateState()
        {
        }

        public SYSALIN.Client.Flow GetFlowPhase()
        {
            return SYSALIN.Client.Flow.InGame;
        }
    }
}
