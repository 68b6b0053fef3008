using System.Collections.Generic;

namespace UI.LoadoutTerminal
{
    /// <summary>
    /// The entry as the fabricator prints it: its item's GUID, name and description, the entries
    /// its recipe takes, whether it prints on its own, and the level it suits.
    /// </summary>
    public partial class PurchasableItem
    {
        /// <summary>
        /// The item an entry stands for, as the fabricator names it.
        /// </summary>
        public class ItemData
        {
            public GUIDUnion guid;
            public string name;
            public string description;
        }

        private ItemData _data;

        /// <summary>
        /// The entries the recipe takes.
        /// </summary>
        public List<PurchasableItem> ingredients = new List<PurchasableItem>();

        /// <summary>
        /// True when the fabricator prints the entry from what the player holds, without input.
        /// </summary>
        public bool autoCraftable;

        public int recommendedLevel;

        /// <summary>
        /// The entry's item, taken from the entry's GUID, name and context when first asked for.
        /// </summary>
        public ItemData data => _data ??= new ItemData
        {
            guid = GUID,
            name = Name,
            description = Context?.Body
        };
    }
}
