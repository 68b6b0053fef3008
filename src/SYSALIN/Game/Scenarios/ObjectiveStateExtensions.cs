namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What an objective's new state means to the conditions that react to state changes:
    /// completed, started (now ongoing) or failed (abandoned).
    /// </summary>
    public static class ObjectiveStateExtensions
    {
        /// <summary>
        /// True when the objective has been completed.
        /// </summary>
        public static bool GetCompletedState(this ObjectiveState state)
        {
            return state == ObjectiveState.Completed;
        }

        /// <summary>
        /// True when the objective has been started and is now under way.
        /// </summary>
        public static bool IsStarted(this ObjectiveState state)
        {
            return state == ObjectiveState.Ongoing;
        }

        /// <summary>
        /// True when the objective has failed: it was abandoned.
        /// </summary>
        public static bool IsFail(this ObjectiveState state)
        {
            return state == ObjectiveState.Abandoned;
        }
    }
}
