namespace Client.Player.Character
{
    /// <summary>
    /// The local player's character as the jump guidance reads it.
    /// </summary>
    public static class Character
    {
        /// <summary>
        /// Whether the local player plays the guide, who navigates the world rather than the mech.
        /// </summary>
        public static bool isGuide;
    }
}
