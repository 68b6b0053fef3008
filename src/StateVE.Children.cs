using UnityEngine.UIElements;

/// <summary>
/// Building a state element's parts in code: a made child is added under its parent and handed
/// back, so a missing template part can be made and kept in one line.
/// </summary>
public partial class StateVE
{
    public static T MakeVisualElementChild<T>(VisualElement parent, T child) where T : VisualElement
    {
        parent.Add(child);
        return child;
    }

    /// <summary>
    /// The same for a label, which is returned typed so its text can be set later.
    /// </summary>
    public static TLabel MakeLabelVisualChild<TLabel>(VisualElement parent, TLabel label) where TLabel : VisualElement
    {
        parent.Add(label);
        return label;
    }
}
