using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Small helpers on sequences and values: pick a random element, join as text, pass a value
/// through a function.
/// </summary>
public static class EnumerableExtensions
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

    public static TResult Apply<T, TResult>(this T value, Func<T, TResult> func)
    {
        return func(value);
    }
}
