using UnityEngine.UIElements;

/// <summary>
/// What a StateVE shows and who drives it: the element that controls it and the data it was
/// filled from, kept as the filling code sets them.
/// </summary>
public partial class StateVE
{
    public VisualElement controller;
    public UnityEngine.Object SourceData;

    /// <summary>
    /// The element that stands for this one when focus is handed on (for example the control inside a row).
    /// </summary>
    public VisualElement style_this;
}
