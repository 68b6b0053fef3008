namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A slot of the ship's inventory and the item in it.
    /// </summary>
    public class InventorySlot
    {
        /// <summary>
        /// An item: its id, null for an empty slot.
        /// </summary>
        public class SlotItem
        {
            public string Id;
        }

        public SlotItem Item = new SlotItem();
    }
}
