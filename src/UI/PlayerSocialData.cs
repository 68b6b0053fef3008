namespace UI
{
    /// <summary>
    /// The social section of the local player's data.
    /// </summary>
    public class PlayerSocialData
    {
        /// <summary>
        /// The players blocked on this machine.
        /// </summary>
        public LocalBlockList LocalBlocks { get; } = new LocalBlockList();
    }
}
