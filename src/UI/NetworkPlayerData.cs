namespace UI
{
    /// <summary>
    /// The local player's data, by section.
    /// </summary>
    public class NetworkPlayerData
    {
        /// <summary>
        /// Who the player knows and has blocked.
        /// </summary>
        public PlayerSocialData Social { get; } = new PlayerSocialData();
    }
}
