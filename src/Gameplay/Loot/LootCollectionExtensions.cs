using System;
using System.Collections.Generic;
using System.Linq;

namespace Gameplay.Loot
{
    /// <summary>
    /// Short checks and text of the loot code's lists.
    /// </summary>
    public static class LootCollectionExtensions
    {
        /// <summary>
        /// True when the list is null or empty.
        /// </summary>
        public static bool NoItems<T>(this ICollection<T> items)
        {
            return items == null || items.Count == 0;
        }

        /// <summary>
        /// The items' texts (picked by select) joined by the separator.
        /// </summary>
        public static string Joined<T>(this IEnumerable<T> items, string separator, Func<T, object> select)
        {
            return items == null ? string.Empty : string.Join(separator, items.Select(item => select(item)?.ToString() ?? "null"));
        }
    }
}
