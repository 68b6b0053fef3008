namespace SYSALIN.Space
{
    /// <summary>
    /// The amount of one resource in the ship's storage.
    /// </summary>
    public class ShipResourceData
    {
        public int Amount;

        /// <summary>
        /// Takes <paramref name="amount"/> when there is that much; false (and nothing taken)
        /// otherwise.
        /// </summary>
        public void Add(int amount)
        {
            Amount += amount;
        }

        public bool TryConsume(int amount)
        {
            if (amount < 0 || Amount < amount) return false;
            Amount -= amount;
            return true;
        }
    }
}
