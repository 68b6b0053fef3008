namespace SYSALIN.Space.Worlds
{
    /// <summary>
    /// A ship's part slots, each empty (null) or holding a part with its health.
    /// </summary>
    public class PlayerShipSlots
    {
        public ShipSlot[] slots = new ShipSlot[0];

        /// <summary>
        /// True when the slot at the index holds part of the shield.
        /// </summary>
        public bool IsShieldPartSlot(int index)
        {
            return index >= 0 && index < slots.Length && slots[index] != null && slots[index].IsShieldPart;
        }
    }
}
