using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.Client
{
    /// <summary>
    /// ClientState's move into GSIngame; a save loaded from GSIngame itself does not enter it again.
    /// </summary>
    public static partial class ClientState
    {
        static partial void EnterIngame()
        {
            if (!GameStateMachine.Instance.IsInState<GSIngame>())
            {
                GameStateMachine.Instance.ChangeState<GSIngame>();
            }
        }
    }
}
