namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// A view that belongs to a game state: the state machine enables the views under the current
    /// state and disables those under every other state.
    /// </summary>
    public interface IView
    {
    }
}
