using System;
using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// Adding to a container's list: an entry made on demand unless one already matches.
    /// </summary>
    public static class ResourceAssetListExtensions
    {
        /// <summary>Pairs a value with the function that makes a list entry from it.</summary>
        public static (T value, Func<T, TItem> make) AsFuncDuple<T, TItem>(this T value, Func<T, TItem> make)
        {
            return (value, make);
        }

        /// <summary>
        /// Keeps the first entry that matches the value, or, when none does, adds the entry made
        /// from it. True when an entry was added.
        /// </summary>
        public static bool AddModifyOrFallback<TItem, T>(this List<TItem> list, (T value, Func<T, TItem> make) duple, Func<TItem, T, bool> match)
        {
            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (match(list[i], duple.value))
                {
                    return false;
                }
            }

            list.Add(duple.make(duple.value));
            return true;
        }
    }
}
