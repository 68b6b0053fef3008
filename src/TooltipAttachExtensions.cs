using System.Runtime.CompilerServices;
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
        attached.Remove(element);
        attached.Add(element, manipulator);
        return manipulator;
    }

    private static readonly ConditionalWeakTable<VisualElement, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>> attached =
        new ConditionalWeakTable<VisualElement, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>>();

    /// <summary>
    /// The tooltip attached to the element, attached now (empty) when it has none.
    /// </summary>
    public static TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> GetTooltipManipulator(this VisualElement element)
    {
        return attached.TryGetValue(element, out var manipulator) ? manipulator : element.AttachTooltip(new ContextInfoTooltipVE());
    }
}
