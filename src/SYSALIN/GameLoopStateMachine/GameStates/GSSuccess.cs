using SYSALIN.Client;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// Entered once the licence agreement has been accepted; on its first update the flow goes on
    /// to loading.
    /// </summary>
    public class GSSuccess : GSBase
    {
        public override void UpdateState()
        {
            ChangeState<GSLoading>();
        }

        public override Flow GetFlowPhase()
        {
            return Flow.Loading;
        }
    }
}
