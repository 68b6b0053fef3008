/*
 * Adds a hover USS class to one element while the pointer is over it and removes it when the
 * pointer leaves, so styles can react to hovering.
 */
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Marks its element with the hover class while the pointer is over it.
    /// </summary>
    public class HoverVE : Manipulator
    {
        public const string HOVER_STYLE = "hover";

        public HoverVE(VisualElement element)
        {
            // Setting target makes the base Manipulator call RegisterCallbacksOnTarget at once.
            target = element;
        }

        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<PointerEnterEvent>(OnPointerEnter);
            target.RegisterCallback<PointerLeaveEvent>(OnPointerLeave);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<PointerEnterEvent>(OnPointerEnter);
            target.UnregisterCallback<PointerLeaveEvent>(OnPointerLeave);
            // Clears the class so that an element detached while hovered does not stay
            // highlighted.
            target.RemoveFromClassList(HOVER_STYLE);
        }

        private void OnPointerEnter(PointerEnterEvent evt)
        {
            target.AddToClassList(HOVER_STYLE);
        }

        private void OnPointerLeave(PointerLeaveEvent evt)
        {
            target.RemoveFromClassList(HOVER_STYLE);
        }
    }
}
