using SYSALIN.GameLoopStateMachine;

public static partial class GameLoopManager
{
    /// <summary>
    /// The game loop's state machine: the current GameStateMachine (null while none is loaded).
    /// </summary>
    public static GameStateMachine gameStateMachine => GameStateMachine.Current;
}
