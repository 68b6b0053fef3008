namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The names the player's objects are created under over the network.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The prefab each client instantiates as its own character when it spawns.
        /// </summary>
        public const string PLAYER_CHARACTER_PREFAB_PATH = "PlayerCharacter";
    }
}
