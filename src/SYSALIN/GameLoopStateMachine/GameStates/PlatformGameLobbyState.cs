using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The platform's lobby (Steam, console): the players gather in the hub room before a game.
    /// PlatformService marks the room as in the hub while this state is current.
    /// </summary>
    public class PlatformGameLobbyState : GSBase
    {
        public override void UpdateState()
        {
        }

        public override Flow GetFlowPhase()
        {
            return Flow.Lobby;
        }
    }
}
