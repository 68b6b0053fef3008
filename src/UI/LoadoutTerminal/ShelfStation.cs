using System.Collections.Generic;

namespace UI.LoadoutTerminal
{
    /// <summary>
    /// A shelf of the fabricator that shows items for sale; empty until items are put on it.
    /// </summary>
    public class ShelfStation
    {
        public List<PurchasableItem> Items = new List<PurchasableItem>();

        public bool IsEmpty => Items.Count == 0;

        public void Put(PurchasableItem item)
        {
            if (item != null && !Items.Contains(item))
                Items.Add(item);
        }
    }
}
