namespace UI
{
    public partial class NetworkPlayerData
    {
        /// <summary>
        /// The player's customization choices as the network keeps them.
        /// </summary>
        public PlayerCustomization Customization { get; } = new PlayerCustomization();
    }
}
