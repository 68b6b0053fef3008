namespace UI
{
    /// <summary>
    /// The local player's data as the menus read it.
    /// </summary>
    public static partial class NetworkController
    {
        /// <summary>
        /// The local player's data.
        /// </summary>
        public static NetworkPlayerData PlayerData { get; } = new NetworkPlayerData();
    }
}
