namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        public PlayerResourceInventory _resourceInventory;

        /// <summary>
        /// The resources the local player has to hand, by type.
        /// </summary>
        public PlayerResourceInventory ResourceInventory => _resourceInventory ??= new PlayerResourceInventory(this);
    }
}
