namespace UI
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine.UIElements;

    /// <summary>
    /// A rule for which input may click an element. As a manipulator on an element it stops the
    /// clicks that fail it; applied to a Clickable it becomes one of its activators.
    /// </summary>
    public abstract class ClickFilter : Manipulator
    {
        public abstract void ApplyTo(Clickable clickable);
    }

    /// <summary>
    /// Lets only clicks of one mouse button through.
    /// </summary>
    public class MouseFilter : ClickFilter
    {
        public MouseButton button = MouseButton.LeftMouse;

        public int clickCount;

        public override void ApplyTo(Clickable clickable)
        {
            clickable.activators.Add(new ManipulatorActivationFilter { button = button, clickCount = clickCount });
        }

        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<ClickEvent>(OnClick, TrickleDown.TrickleDown);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<ClickEvent>(OnClick, TrickleDown.TrickleDown);
        }

        private void OnClick(ClickEvent evt)
        {
            if ((MouseButton)evt.button != button)
            {
                evt.StopImmediatePropagation();
            }
        }
    }

    /// <summary>
    /// Lets the navigator's (gamepad's) submit button click the element; index 1 is the main
    /// submit button, other indexes stop the submit.
    /// </summary>
    public class NavigatorButton : ClickFilter
    {
        public readonly uint buttonIndex;

        public NavigatorButton(uint buttonIndex)
        {
            this.buttonIndex = buttonIndex;
        }

        public override void ApplyTo(Clickable clickable)
        {
        }

        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<NavigationSubmitEvent>(OnSubmit, TrickleDown.TrickleDown);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<NavigationSubmitEvent>(OnSubmit, TrickleDown.TrickleDown);
        }

        private void OnSubmit(NavigationSubmitEvent evt)
        {
            if (buttonIndex != 1u)
            {
                evt.StopImmediatePropagation();
            }
        }
    }

    public static class ClickFilterExtensions
    {
        private static readonly ConditionalWeakTable<VisualElement, List<IManipulator>> AddedManipulators =
            new ConditionalWeakTable<VisualElement, List<IManipulator>>();

        /// <summary>
        /// Makes the filter one of the clickable's activators; exclusive drops the activators it
        /// had.
        /// </summary>
        public static void AddManipulator(this Clickable clickable, ClickFilter filter, bool exclusive)
        {
            if (exclusive)
            {
                clickable.activators.Clear();
            }

            filter.ApplyTo(clickable);
        }

        /// <summary>
        /// Adds the manipulator to the element; exclusive first removes the manipulators of the same
        /// type added this way.
        /// </summary>
        public static void AddManipulator(this VisualElement element, IManipulator manipulator, bool exclusive)
        {
            var added = AddedManipulators.GetOrCreateValue(element);
            if (exclusive)
            {
                foreach (var old in added.FindAll(m => m.GetType() == manipulator.GetType()))
                {
                    element.RemoveManipulator(old);
                    added.Remove(old);
                }
            }

            element.AddManipulator(manipulator);
            added.Add(manipulator);
        }
    }
}
