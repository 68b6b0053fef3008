using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Small list types of the project.
/// </summary>
public static class Lists
{
    /// <summary>
    /// A queue of entries of three values, read back in the order they were put in.
    /// </summary>
    public class TTCListQueue<T1, T2, T3> : IEnumerable<(T1, T2, T3)>
    {
        private readonly Queue<(T1, T2, T3)> _entries;

        public TTCListQueue(int capacity)
        {
            _entries = new Queue<(T1, T2, T3)>(capacity);
        }

        public int Count => _entries.Count;

        public void Enqueue(T1 first, T2 second, T3 third)
        {
            _entries.Enqueue((first, second, third));
        }

        public (T1, T2, T3) Dequeue()
        {
            return _entries.Dequeue();
        }

        public IEnumerator<(T1, T2, T3)> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
