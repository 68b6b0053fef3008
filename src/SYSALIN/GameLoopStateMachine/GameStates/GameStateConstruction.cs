using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The construction terminal: the player builds at the ship's construction panel. The in-game menu moves between these terminal states.
    /// </summary>
    public class GameStateConstruction : GSBase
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
