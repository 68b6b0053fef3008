using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UIElements;

/// <summary>
/// An element's property state (ElementState) as a class on it ("element-state--normal",
/// "element-state--animating"), and the property-state manipulators attached to each element.
/// </summary>
public static class ElementStateExtensions
{
    public const string ELEMENT_STATE_PREFIX = "element-state--";

    /// <summary>
    /// The manipulators attached to each element through PropertyStateManipulator, so they can be
    /// found again by type.
    /// </summary>
    public static readonly Dictionary<VisualElement, List<IManipulator>> TrackedManipulators = new Dictionary<VisualElement, List<IManipulator>>();

    public static string ClassOf(ElementState state)
    {
        return ELEMENT_STATE_PREFIX + state.ToString().ToLowerInvariant();
    }

    /// <summary>
    /// Takes off the class of any other property state and puts on this one.
    /// </summary>
    public static void SetElementState(this VisualElement element, ElementState state)
    {
        element.ClearElementState();
        element.AddToClassList(ClassOf(state));
    }

    /// <summary>
    /// Takes off the class of every property state.
    /// </summary>
    public static void ClearElementState(this VisualElement element)
    {
        foreach (ElementState state in Enum.GetValues(typeof(ElementState)))
        {
            element.RemoveFromClassList(ClassOf(state));
        }
    }

    /// <summary>
    /// Moves the element to the state on the next frame, so a state put on in this frame is drawn
    /// once before the transition to this one starts.
    /// </summary>
    public static void TransitionStateAtNextFrame(this VisualElement element, ElementState state)
    {
        element.schedule.Execute(() => element.SetElementState(state));
    }

    /// <summary>
    /// Removes from the element every tracked manipulator of type T.
    /// </summary>
    public static void RemoveManipulator<T>(this VisualElement element) where T : IManipulator
    {
        if (!TrackedManipulators.TryGetValue(element, out List<IManipulator> manipulators))
        {
            return;
        }

        foreach (IManipulator manipulator in manipulators.OfType<T>().Cast<IManipulator>().ToList())
        {
            element.RemoveManipulator(manipulator);
        }
    }

    public static void Track(VisualElement element, IManipulator manipulator)
    {
        if (!TrackedManipulators.TryGetValue(element, out List<IManipulator> manipulators))
        {
            manipulators = new List<IManipulator>();
            TrackedManipulators[element] = manipulators;
        }

        if (!manipulators.Contains(manipulator))
        {
            manipulators.Add(manipulator);
        }
    }

    public static void Untrack(VisualElement element, IManipulator manipulator)
    {
        if (element == null || !TrackedManipulators.TryGetValue(element, out List<IManipulator> manipulators))
        {
            return;
        }

        manipulators.Remove(manipulator);
        if (manipulators.Count == 0)
        {
            TrackedManipulators.Remove(element);
        }
    }
}
