using UnityEngine.UIElements;

public partial class StateVE
{
    public const string ICON_NAME = "icon";

    /// <summary>
    /// The element's icon child (named "icon"); the element itself when it has none.
    /// </summary>
    public VisualElement Icon => this.Q<VisualElement>(ICON_NAME) ?? this;

    public void SetVisibility(StateVisibility visibility)
    {
        SetClassState("visibility", visibility == StateVisibility.Visible ? "state-visible" : "state-hidden");
    }
}

/// <summary>
/// Shown or hidden, as a StateVE's visibility state.
/// </summary>
public enum StateVisibility
{
    Visible,
    Hidden
}
