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
}
