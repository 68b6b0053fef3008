namespace SYSALIN.Game
{
    /// <summary>
    /// Ordered lifecycle: Preparing, Ready, Running, Ended.
    /// </summary>
    public enum ClientGameState
    {
        Preparing,
        Ready,
        Running,
        Ended,
        Success,
        Failure
    }
}
