using UnityEngine.InputSystem;

namespace UI.MainHUD
{
    /// <summary>
    /// Setting an element's activation directly, and the release of the toggle key.
    /// </summary>
    public partial class MainHUDUI
    {
        /// <summary>
        /// Activates or deactivates the element whatever holds it; unregistered elements are
        /// left alone.
        /// </summary>
        public void SetHUDElementActivation(EHUDElement element, bool activated)
        {
            if (HUDElements.TryGetValue(element, out HUDElement hudElement) && hudElement != null)
            {
                hudElement.SetActive(activated);
            }
        }

        /// <summary>
        /// The toggle happens on the press; releasing the key leaves the state as the press set
        /// it.
        /// </summary>
        public void ToggleInputCanceled(InputAction.CallbackContext obj)
        {
        }
    }
}
