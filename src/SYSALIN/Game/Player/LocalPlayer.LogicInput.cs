using System.Collections.Generic;
using UnityEngine.InputSystem;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The input actions that logic controllers (abilities and the like) have switched on for the
    /// local player, so they can all be switched off at once.
    /// </summary>
    public partial class LocalPlayer
    {
        public readonly List<InputActionReference> LogicControllerInputActions = new List<InputActionReference>();

        /// <summary>
        /// Switches the action on and keeps it among the logic controllers' actions.
        /// </summary>
        public void AddLogicControllerInputAction(InputActionReference action)
        {
            if (action == null)
            {
                return;
            }
            action.action?.Enable();
            if (!LogicControllerInputActions.Contains(action))
            {
                LogicControllerInputActions.Add(action);
            }
        }

        /// <summary>
        /// Switches off every action the logic controllers switched on and forgets them.
        /// </summary>
        public void ClearLogicControllerInputActions()
        {
            foreach (var action in LogicControllerInputActions)
            {
                action?.action?.Disable();
            }
            LogicControllerInputActions.Clear();
        }
    }
}
