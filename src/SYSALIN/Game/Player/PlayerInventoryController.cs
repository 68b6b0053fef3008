namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's inventory as the crafting tabs read it, and whether it holds enough of
    /// an item.
    /// </summary>
    public partial class PlayerInventoryController
    {
        public readonly PlayerInventory Inventory;

        public PlayerInventoryController(PlayerInventory inventory)
        {
            Inventory = inventory ?? new PlayerInventory();
        }

        /// <summary>
        /// True when the inventory holds at least the amount of the item.
        /// </summary>
        public bool ItemCheck(string item, int amount)
        {
            return Inventory.GetAmount(item) >= amount;
        }
    }
}
