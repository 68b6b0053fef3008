using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Where with a filter chosen by a condition.
/// </summary>
public static class EnumerableWhereIfElseExtensions
{
    /// <summary>
    /// Filters by ifTrue when the condition holds, else by ifFalse; without ifFalse the
    /// sequence passes unfiltered.
    /// </summary>
    public static IEnumerable<T> WhereIfElse<T>(this IEnumerable<T> source, bool condition, Func<T, bool> ifTrue, Func<T, bool> ifFalse = null)
    {
        if (condition)
        {
            return source.Where(ifTrue);
        }

        return ifFalse == null ? source : source.Where(ifFalse);
    }
}
