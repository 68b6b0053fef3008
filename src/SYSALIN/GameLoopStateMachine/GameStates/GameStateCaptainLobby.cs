using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The captain's lobby: the ship's panel, where the captain readies the crew. The in-game menu moves between these terminal states.
    /// </summary>
    public class GameStateCaptainLobby : GSBase
    {
        public override void UpdateState()
        {
        }

        public override Flow GetFlowPhase()
        {
            return Flow.Game;
        }
    }
}
