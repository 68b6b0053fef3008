namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What the players took along: the ship's inventory and its slots.
    /// </summary>
    public class PlayerLoadout
    {
        /// <summary>
        /// The inventory's slots.
        /// </summary>
        public class InventoryData
        {
            public InventorySlot[] Slots = new InventorySlot[0];
        }

        /// <summary>
        /// The ship's inventory.
        /// </summary>
        public class ShipInventoryData
        {
            public InventoryData inventory = new InventoryData();
        }

        public ShipInventoryData ShipInventory = new ShipInventoryData();
    }
}
