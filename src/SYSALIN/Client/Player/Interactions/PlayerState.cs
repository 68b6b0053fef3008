namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Observable facts about the local player's surroundings that interactions check.
    /// </summary>
    public partial class PlayerState
    {
        public static PlayerState Local { get; } = new PlayerState();

        /// <summary>
        /// True while nothing blocks the player's view overhead.
        /// </summary>
        public readonly EventVariable<bool> InClearview = new EventVariable<bool>(false);
    }
}
