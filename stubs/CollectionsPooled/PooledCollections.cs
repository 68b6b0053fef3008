// Stand-in for Collections.Pooled (System.Collections.Pooled): lists and dictionaries that are disposed after use; here plain collections, cleared on Dispose.
using System.Collections.Generic;

namespace System.Collections.Pooled
{
    /// <summary>
    /// A list to dispose when done; Dispose empties it.
    /// </summary>
    public class PooledList<T> : List<T>, IDisposable
    {
        public PooledList()
        {
        }

        public PooledList(int capacity)
            : base(capacity)
        {
        }

        public PooledList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void Dispose()
        {
            Clear();
        }
    }

    /// <summary>
    /// A dictionary to dispose when done; Dispose empties it.
    /// </summary>
    public class PooledDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDisposable
    {
        public PooledDictionary()
        {
        }

        public PooledDictionary(int capacity)
            : base(capacity)
        {
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
