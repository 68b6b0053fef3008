using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.Game
{
    /// <summary>
    /// Category of the game-loop states that run inside the client's game scene; a state of this
    /// kind being current means the boot flow was skipped.
    /// </summary>
    public abstract class ClientGameSceneState : GSBase
    {
    }
}
