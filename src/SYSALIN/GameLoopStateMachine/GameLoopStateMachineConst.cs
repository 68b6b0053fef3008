namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Names of the game loop's events on the global event bus.
    /// </summary>
    public static class GameLoopStateMachineConst
    {
        /// <summary>
        /// Raised with the old and the new IState when the local player's state changes.
        /// </summary>
        public const string LocalPlayerStateSignalName = "GameLoop.LocalPlayerStateChanged";
    }
}
