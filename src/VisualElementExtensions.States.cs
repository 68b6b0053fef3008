using UnityEngine.UIElements;

public static partial class VisualElementExtensions
{
    /// <summary>
    /// Takes each of the given state classes off the element.
    /// </summary>
    public static void RemoveStates(this VisualElement ve, params string[] states)
    {
        foreach (var state in states)
        {
            ve.RemoveFromClassList(state);
        }
    }
}
