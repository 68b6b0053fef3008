/*
 * Small enumerable helpers. Each runs an action on every item, with an optional zero-based index.
 * FromItems wraps arguments as a lazy sequence.
 */
using System;
using System.Collections.Generic;

namespace RSG.Promises
{
    public static class EnumerableExt
    {
        public static void Each<T>(this IEnumerable<T> source, Action<T> fn)
        {
            foreach (var item in source)
            {
                fn(item);
            }
        }

        public static void Each<T>(this IEnumerable<T> source, Action<T, int> fn)
        {
            int index = 0;

            foreach (var item in source)
            {
                fn(item, index);
                // The index rises after the call, so the first item gets 0.
                index++;
            }
        }

        /// <summary>
        /// Items are yielded only when enumerated. With no arguments, the sequence is empty.
        /// </summary>
        public static IEnumerable<T> FromItems<T>(params T[] items)
        {
            foreach (var item in items)
            {
                yield return item;
            }
        }
    }
}
