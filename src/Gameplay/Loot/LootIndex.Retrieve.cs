using System.Collections.Generic;

namespace Gameplay.Loot
{
    /// <summary>
    /// LootIndex counted out: each Retrieve is one roll of its rarity; the roll that reaches MaxIndex
    /// hands out the next item of the rarity's sector list and the count starts over. So one item
    /// drops in MaxIndex + 1 rolls, as LootTable.DropChancesText reports.
    /// </summary>
    public partial class LootIndex
    {
        /// <summary>
        /// How many items this index has handed out.
        /// </summary>
        public int RetrievedItems;

        /// <summary>
        /// The items handed out in order; when null the loot manager's list of the index's rarity is
        /// used.
        /// </summary>
        public List<CraftableItemRef> Items;

        /// <summary>
        /// True while the index still has items to hand out.
        /// </summary>
        public bool ValidIndex
        {
            get
            {
                List<CraftableItemRef> items = GetItems();
                return MaxIndex >= 0 && items != null && RetrievedItems < items.Count;
            }
        }

        /// <summary>
        /// One roll: counts up to MaxIndex; the roll that reaches it may retrieve the next item.
        /// </summary>
        public LootRetrieval Retrieve()
        {
            if (CurrentIndex < MaxIndex)
            {
                CurrentIndex++;
                return new LootRetrieval(null, false);
            }

            CurrentIndex = 0;
            List<CraftableItemRef> items = GetItems();
            if (items == null || RetrievedItems >= items.Count)
            {
                return new LootRetrieval(null, true);
            }

            CraftableItemRef item = items[RetrievedItems];
            RetrievedItems++;
            return new LootRetrieval(item, true);
        }

        public List<CraftableItemRef> GetItems()
        {
            if (Items != null)
            {
                return Items;
            }

            LootManager manager = LootManager.Instance;
            if (manager == null)
            {
                return null;
            }

            foreach (KeyValuePair<LootRarities, LootIndex> pair in manager.CurrentSectorLootRetrievalIndices)
            {
                if (pair.Value == this)
                {
                    return manager.CurrentSectorLootLists.TryGetValue(pair.Key, out List<CraftableItemRef> list) ? list : null;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The result of one LootIndex roll: whether it reached its drop, and the item (null when the
    /// list ran out or the roll did not reach it).
    /// </summary>
    public readonly struct LootRetrieval
    {
        public readonly CraftableItemRef Item;
        public readonly bool CanRetieve;

        public LootRetrieval(CraftableItemRef item, bool canRetrieve)
        {
            Item = item;
            CanRetieve = canRetrieve;
        }
    }
}
