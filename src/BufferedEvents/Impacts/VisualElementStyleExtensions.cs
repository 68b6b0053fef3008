using System.Collections.Generic;
using System.Linq;
using UnityEngine.UIElements;

/// <summary>
/// Short forms used by the pooled UI elements: an element's inline style, and a safe read of a
/// sequence by index.
/// </summary>
public static class VisualElementStyleExtensions
{
    /// <summary>
    /// The element's inline style (what is set here overrides the stylesheets).
    /// </summary>
    public static IStyle VisualElementStyle(this VisualElement element)
    {
        return element.style;
    }

    /// <summary>
    /// The item at the index, or the default value when the sequence is null or too short.
    /// </summary>
    public static T SafeElementAt<T>(this IEnumerable<T> source, int index)
    {
        if (source == null || index < 0)
        {
            return default;
        }

        return source.ElementAtOrDefault(index);
    }
}
