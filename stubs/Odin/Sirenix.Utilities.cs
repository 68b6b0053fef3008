// Stand-in for Sirenix.Utilities: the collection helpers the game calls.
using System;
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    /// <summary>Enumeration helpers.</summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// True when the sequence is null or has no element.
        /// </summary>
        public static bool IsNullOrEmptySafe<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                return true;
            }
            using (var e = source.GetEnumerator())
            {
                return !e.MoveNext();
            }
        }

        /// <summary>Calls action on each element, then hands the source back.</summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
            return source;
        }

        /// <summary>Calls action on each element with its index, then hands the source back.</summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in source)
            {
                action(item, index++);
            }
            return source;
        }
    }
}
