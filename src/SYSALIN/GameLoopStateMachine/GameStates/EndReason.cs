namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// Why a game session ended, as recorded in its results.
    /// </summary>
    public enum EndReason
    {
        SHIP_DESTROYED,
        ALL_DEAD,
        CAPTAIN_KILLED,
        DIED_AFTER_DC,
    }
}
