using System.Collections.Generic;

public static partial class EnumerableExtensions
{
    /// <summary>
    /// A random element of the sequence; the default value for a null or empty one.
    /// </summary>
    public static T RandomElement<T>(this IEnumerable<T> source)
    {
        return source.TryRandomElement(out T element) ? element : default;
    }
}
