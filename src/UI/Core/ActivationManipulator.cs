using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Lets a focusable element be activated from the keyboard or gamepad: a submit on the element
    /// is passed on as a mouse-down, so the element's click handlers run for either input.
    /// </summary>
    public class ActivationManipulator : Manipulator
    {
        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<NavigationSubmitEvent>(OnSubmit);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<NavigationSubmitEvent>(OnSubmit);
        }

        public void OnSubmit(NavigationSubmitEvent evt)
        {
            using (MouseDownEvent mouseDown = MouseDownEvent.GetPooled())
            {
                mouseDown.target = target;
                target.SendEvent(mouseDown);
            }
        }
    }
}
