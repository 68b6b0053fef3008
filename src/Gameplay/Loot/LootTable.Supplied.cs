using System.Collections.Generic;
using System.Linq;

namespace Gameplay.Loot
{
    public partial class LootTable
    {
        /// <summary>
        /// The table's loot, each entry as many times as its amount, in an order drawn from the
        /// supplier.
        /// </summary>
        public List<CraftableItemRef> GetLoot(SeededRandomSupplier supplier)
        {
            var items = new List<CraftableItemRef>();
            if (Loot == null)
            {
                return items;
            }

            foreach (LootTableEntry entry in Loot)
            {
                for (int i = 0; i < System.Math.Max(1, entry.Amount); i++)
                {
                    items.Add(entry.ItemRef);
                }
            }

            return items.OrderBy(_ => supplier.Next(0, int.MaxValue)).ToList();
        }
    }
}
