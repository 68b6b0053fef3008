using System.Collections.Generic;

/// <summary>
/// Index checks on lists.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// Whether index points at an element of the list.
    /// </summary>
    public static bool IsValidIndex<T>(this IList<T> list, int index)
    {
        return list != null && index >= 0 && index < list.Count;
    }
}
