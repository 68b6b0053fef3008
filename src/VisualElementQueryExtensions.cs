using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// Finds elements by class, and changes the class lists of several elements at once.
/// </summary>
public static class VisualElementQueryExtensions
{
    /// <summary>
    /// The element and every element below it that carries the class, in tree order.
    /// </summary>
    public static List<VisualElement> QueryClasses(this VisualElement root, string className)
    {
        return root == null ? new List<VisualElement>() : root.Query(className: className).ToList();
    }

    public static void RemoveFromClassLists(this IEnumerable<VisualElement> elements, string className)
    {
        foreach (VisualElement element in elements)
            element.RemoveFromClassList(className);
    }
}
