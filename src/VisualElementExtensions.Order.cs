using UnityEngine.UIElements;

public static partial class VisualElementExtensions
{
    /// <summary>
    /// Puts the element last among its siblings, so it draws over them.
    /// </summary>
    public static void SendToFront(this VisualElement ve)
    {
        ve.BringToFront();
    }

    /// <summary>
    /// Takes the classes off the element and hands it back.
    /// </summary>
    public static T RemoveClasses<T>(this T ve, params string[] classNames) where T : VisualElement
    {
        foreach (var className in classNames)
        {
            ve.RemoveFromClassList(className);
        }
        return ve;
    }
}
