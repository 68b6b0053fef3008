using UnityEngine.UIElements;

public static partial class VisualElementExtensions
{
    /// <summary>
    /// Default binding of a list entry: keeps the data as the element's userData and shows it as
    /// the text of the element's first label.
    /// </summary>
    public static void BindItem<T>(this VisualElement ve, T data)
    {
        ve.userData = data;
        var label = ve.Q<Label>();
        if (label != null)
        {
            label.text = data?.ToString() ?? string.Empty;
        }
    }
}
