namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's inventory and the requests made on it, its perk buff levels and points,
    /// and its cloud id.
    /// </summary>
    public partial class LocalPlayer
    {
        public PlayerNetworkActions playerNetworkActions = new PlayerNetworkActions();
        public PlayerInventoryController _inventoryController;
        public PerkBuffLevelsHandler _perkBuffLevelsHandler;
        public PerkPoints _points;

        public PlayerInventoryController InventoryController => _inventoryController ??= new PlayerInventoryController(playerNetworkActions.Inventory);

        public PerkBuffLevelsHandler PerkBuffLevelsHandler => _perkBuffLevelsHandler ??= new PerkBuffLevelsHandler();

        public PerkPoints Points => _points ??= new PerkPoints(PerkBuffLevelsHandler);

        /// <summary>
        /// The id the cloud knows the player by: its player id.
        /// </summary>
        public string GetCloudID()
        {
            return PlayerId;
        }
    }
}
