using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Small helpers on sequences and numbers: pick a random element, join as text, pass a number
/// through a function.
/// </summary>
public static partial class EnumerableExtensions
{
    /// <summary>
    /// False, with the default value, for a null or empty sequence.
    /// </summary>
    public static bool TryRandomElement<T>(this IEnumerable<T> source, out T element)
    {
        var items = source?.ToList();
        if (items == null || items.Count == 0)
        {
            element = default;
            return false;
        }

        element = items[UnityEngine.Random.Range(0, items.Count)];
        return true;
    }

    public static string JoinToString<T>(this IEnumerable<T> source, string separator = ", ")
    {
        return source == null ? string.Empty : string.Join(separator, source);
    }

    /// <summary>
    /// Passes a number through a function, so a clamp or filter can end a chain of calls.
    /// </summary>
    public static int Apply(this int value, Func<int, int> func)
    {
        return func(value);
    }
}
