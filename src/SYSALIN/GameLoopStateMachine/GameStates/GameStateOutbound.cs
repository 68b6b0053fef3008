using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The outbound view: the ship leaving the hub, with its panel open. The in-game menu moves between these terminal states.
    /// </summary>
    public class GameStateOutbound : GSBase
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
