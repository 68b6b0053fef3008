using System.Collections;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.Client
{
    /// <summary>
    /// ClientState's move into GSIngame, on the next frame, so that the state that asked for it
    /// (GSLoadingGame, from its OnEnter) has finished being entered. A save loaded from GSIngame
    /// itself does not enter it again.
    /// </summary>
    public static partial class ClientState
    {
        static partial void EnterIngame()
        {
            var machine = GameStateMachine.Instance;
            if (!machine.IsInState<GSIngame>())
            {
                machine.StartCoroutine(EnterIngameNextFrame(machine));
            }
        }

        static IEnumerator EnterIngameNextFrame(GameStateMachine machine)
        {
            yield return null;
            if (!machine.IsInState<GSIngame>())
            {
                machine.ChangeState<GSIngame>();
            }
        }
    }
}
