using System;
using System.Collections.Generic;

/// <summary>
/// ForEach on any sequence.
/// </summary>
public static class EnumerableForEachExtensions
{
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (T item in items)
            action(item);
    }
}
