namespace UI
{
    /// <summary>
    /// The local player's data, by section.
    /// </summary>
    public partial class NetworkPlayerData
    {
        /// <summary>
        /// Who the player knows and has blocked.
        /// </summary>
        public PlayerSocialData Social { get; } = new PlayerSocialData();
    }
}
