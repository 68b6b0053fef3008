using System;
using System.Collections.Generic;

namespace SYSALIN.Ship
{
    /// <summary>
    /// A dictionary kept as a list of key/value pairs, so the inspector and the network code can
    /// walk it in order.
    /// </summary>
    [Serializable]
    public class DictionarySerializable<TKey, TValue>
    {
        /// <summary>
        /// One entry of the dictionary.
        /// </summary>
        [Serializable]
        public struct Pair
        {
            public TKey Key;
            public TValue Value;

            public Pair(TKey key, TValue value)
            {
                Key = key;
                Value = value;
            }
        }

        public List<Pair> Pairs = new List<Pair>();

        public TValue this[TKey key]
        {
            get
            {
                int index = IndexOf(key);
                if (index < 0)
                    throw new KeyNotFoundException(key?.ToString());
                return Pairs[index].Value;
            }
            set
            {
                int index = IndexOf(key);
                if (index < 0)
                    Pairs.Add(new Pair(key, value));
                else
                    Pairs[index] = new Pair(key, value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return IndexOf(key) >= 0;
        }

        public void Add(TKey key, TValue value)
        {
            if (ContainsKey(key))
                throw new ArgumentException("An entry with the same key already exists.");
            Pairs.Add(new Pair(key, value));
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            int index = IndexOf(key);
            value = index < 0 ? default : Pairs[index].Value;
            return index >= 0;
        }

        private int IndexOf(TKey key)
        {
            var comparer = EqualityComparer<TKey>.Default;
            for (int i = 0; i < Pairs.Count; i++)
            {
                if (comparer.Equals(Pairs[i].Key, key))
                    return i;
            }
            return -1;
        }
    }
}
