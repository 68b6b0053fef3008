using System.Collections.Generic;
using System.Linq;

namespace Gameplay.Loot
{
    /// <summary>
    /// Loot lists as text for the log.
    /// </summary>
    public static class LootListExtensions
    {
        /// <summary>
        /// The items' names, comma separated.
        /// </summary>
        public static string CompileString(this List<CraftableItemRef> items)
        {
            return items == null ? string.Empty : string.Join(", ", items.Select(item => item == null ? "none" : item.GetAssetName()));
        }
    }
}
