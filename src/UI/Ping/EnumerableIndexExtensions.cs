using System.Collections.Generic;

namespace UI.Ping
{
    /// <summary>
    /// Pairs each item of a sequence with its position, for foreach deconstruction.
    /// </summary>
    public static class EnumerableIndexExtensions
    {
        public static IEnumerable<(T item, int index)> WithIndex<T>(this IEnumerable<T> source)
        {
            int index = 0;
            foreach (T item in source)
            {
                yield return (item, index++);
            }
        }
    }
}
