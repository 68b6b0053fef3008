using System.Collections.Generic;

namespace SYSALIN.Utils
{
    public static partial class CollectionExtensions
    {
        /// <summary>
        /// A new dictionary whose keys are compared by value, or by reference when byReference is set.
        /// </summary>
        public static Dictionary<TKey, TValue> CreateDictionaryWithVRKeys<TKey, TValue>(bool byReference)
        {
            return byReference
                ? new Dictionary<TKey, TValue>(new ReferenceKeyComparer<TKey>())
                : new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Adds item to the list under key, starting the list when the key has none.
        /// </summary>
        public static void IncrementListCount<TKey, TItem>(this Dictionary<TKey, List<TItem>> dictionary, TKey key, TItem item)
        {
            if (!dictionary.TryGetValue(key, out List<TItem> list))
            {
                list = new List<TItem>();
                dictionary[key] = list;
            }

            list.Add(item);
        }

        private sealed class ReferenceKeyComparer<T> : IEqualityComparer<T>
        {
            public bool Equals(T x, T y) => ReferenceEquals(x, y);

            public int GetHashCode(T obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
