/*
 * Every operation finds a key by a linear scan of Pairs with the default equality comparer.
 * Lookups therefore take time in proportion to the count, and entries keep their insertion order.
 */
using System;
using System.Collections.Generic;

namespace SYSALIN.Ship
{
    /// <summary>
    /// A dictionary that keeps its entries as a list of key-value pairs, so that it can be saved
    /// and sent as a list; lookups go through the same pairs.
    /// </summary>
    [Serializable]
    public class DictionarySerializable<K, V>
    {
        /// <summary>
        /// One entry: a key and its value.
        /// </summary>
        [Serializable]
        public class Pair
        {
            public K Key;
            public V Value;
        }

        /// <summary>
        /// Public so that serializers can write it. A key added twice straight into this list is
        /// not rejected, and lookups then see only the first of the two.
        /// </summary>
        public List<Pair> Pairs = new List<Pair>();

        public int Count => Pairs.Count;

        public V this[K key]
        {
            get
            {
                if (TryGetValue(key, out var value))
                {
                    return value;
                }

                throw new KeyNotFoundException($"{key} is not in the dictionary.");
            }
            // Setting replaces the value of an existing key in place, keeping its position, or
            // appends a new pair; unlike Add, it never throws.
            set
            {
                var index = IndexOf(key);
                if (index >= 0)
                {
                    Pairs[index].Value = value;
                }
                else
                {
                    Pairs.Add(new Pair { Key = key, Value = value });
                }
            }
        }

        public bool ContainsKey(K key) => IndexOf(key) >= 0;

        public void Add(K key, V value)
        {
            if (ContainsKey(key))
            {
                throw new ArgumentException($"{key} is already in the dictionary.");
            }

            Pairs.Add(new Pair { Key = key, Value = value });
        }

        public bool TryGetValue(K key, out V value)
        {
            var index = IndexOf(key);
            // A missing key yields default(V), for example 0 for int or null for a class.
            value = index >= 0 ? Pairs[index].Value : default;
            return index >= 0;
        }

        public bool Remove(K key)
        {
            var index = IndexOf(key);
            if (index >= 0)
            {
                // RemoveAt shifts every later pair down one index, so indexes taken from IndexOf
                // before a removal no longer match.
                Pairs.RemoveAt(index);
            }

            return index >= 0;
        }

        /// <summary>
        /// Returns the first matching index, or -1 if there is none; a null key matches a pair
        /// whose key is null.
        /// </summary>
        public int IndexOf(K key)
        {
            var comparer = EqualityComparer<K>.Default;
            for (int i = 0; i < Pairs.Count; i++)
            {
                if (comparer.Equals(Pairs[i].Key, key))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
