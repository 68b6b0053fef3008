namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Concrete singleton for the game loop; all behaviour lives in the base class.
    /// </summary>
    public class GameStateMachine : AbstractStateMachine<GameStateMachine>
    {
    }
}
