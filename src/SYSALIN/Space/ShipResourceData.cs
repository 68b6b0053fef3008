using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// The amount of one resource in the ship's storage.
    /// </summary>
    public class ShipResourceData
    {
        public int Amount;

        /// <summary>
        /// Raised with the new amount when some is added or spent.
        /// </summary>
        public event Action<int> Changed;

        public void Add(int amount)
        {
            Amount += amount;
            Changed?.Invoke(Amount);
        }

        /// <summary>
        /// Takes <paramref name="amount"/> when there is that much; false (and nothing taken)
        /// otherwise.
        /// </summary>
        public bool TryConsume(int amount)
        {
            if (amount < 0 || Amount < amount) return false;
            Amount -= amount;
            Changed?.Invoke(Amount);
            return true;
        }
    }
}
