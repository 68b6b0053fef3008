using System;
using System.Collections.Generic;

public static partial class EnumerableExtensions
{
    /// <summary>
    /// The first element that matches, or the default value when none does.
    /// </summary>
    public static T ElementWhere<T>(this IEnumerable<T> source, Func<T, bool> predicate)
    {
        foreach (var element in source)
        {
            if (predicate(element))
            {
                return element;
            }
        }

        return default;
    }
}
