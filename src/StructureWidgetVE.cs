using UnityEngine.UIElements;

/// <summary>
/// A menu widget whose value shows as selected or not by a class.
/// </summary>
public class StructureWidgetVE : VisualElement
{
    public const string VALUE_UNSELECTED = "value-unselected";
}
