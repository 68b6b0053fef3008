using UI.Core;
using UnityEngine.UIElements;

/// <summary>
/// Puts a context tooltip on an element.
/// </summary>
public static class TooltipAttachExtensions
{
    /// <summary>
    /// Adds a tooltip manipulator that shows the given tooltip; its data is set afterwards.
    /// </summary>
    public static TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> AttachTooltip(this VisualElement element, ContextInfoTooltipVE tooltip)
    {
        var manipulator = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>(tooltip, new ContextHoverData());
        element.AddManipulator(manipulator);
        return manipulator;
    }
}
