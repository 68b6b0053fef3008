namespace SYSALIN
{
    /// <summary>
    /// The engine tags that the game's objects carry, for CompareTag.
    /// </summary>
    public static partial class Tags
    {
        public const string Player = "Player";

        /// <summary>
        /// The root of the player's ship.
        /// </summary>
        public const string SHIP_TAG_NAME = "Player Ship";
    }
}
