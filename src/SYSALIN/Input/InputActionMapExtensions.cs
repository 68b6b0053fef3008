using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    /// <summary>
    /// Lookups of actions in an action map.
    /// </summary>
    public static class InputActionMapExtensions
    {
        /// <summary>
        /// The action of the given name or id; throws when the map has none, since the callers rely on it.
        /// </summary>
        public static InputAction FindInput(this InputActionMap map, string actionNameOrId)
        {
            return map.FindAction(actionNameOrId, true);
        }
    }
}
