namespace SYSALIN.Game
{
    /// <summary>
    /// Ordered lifecycle: Preparing, Ready, Running, Ended; a game ends in Success or Failure.
    /// </summary>
    public enum ClientGameState
    {
        Preparing,
        Ready,
        Running,
        Ended,
        Success,
        Failure,
        GameStateNetwork,
        GameStateWarping,
        GameStateActive,
        GameStateEnding,
        Starting,
    }
}
