namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Marks the states in which a round is being played (GSIngame), for listeners that set up
    /// the in-round UI on the first change into one.
    /// </summary>
    public interface RoundActiveState : IState
    {
    }
}
