/*
 * Mission objective that completes when a configured input action reaches a chosen phase. Run
 * attaches InputActionDone to the started, canceled or performed event of the referenced action,
 * chosen by completionType. The handler then completes the objective unless world navigation mode
 * is active.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using UnityEngine.Localization;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class PerformInputAction : MissionBehaviour
    {
        public InputActionReference InputActionReference;

        [SerializeField] public TypeOfCompletion completionType;
        [SerializeField] public Client.Player.Interactions.InteractionMode requiredMode;

        /// <summary>
        /// Chooses which one of the input action's three callbacks counts as done; Run subscribes
        /// to that callback alone.
        /// </summary>
        public enum TypeOfCompletion
        {
            OnStarted,
            OnCanceled,
            OnPerformed
        }

        public override void Run()
        {
            switch (completionType)
            {
                case TypeOfCompletion.OnStarted:
                    InputActionReference.action.started += InputActionDone;
                    break;
                case TypeOfCompletion.OnCanceled:
                    InputActionReference.action.canceled += InputActionDone;
                    break;
                case TypeOfCompletion.OnPerformed:
                    InputActionReference.action.performed += InputActionDone;
                    break;
            }
        }

        public void InputActionDone(InputAction.CallbackContext callbackContext)
        {
            // Input that arrives while world navigation mode is active is ignored, so the
            // objective stays open until a later callback.
            if (!Client.Player.Interactions.InteractionContext.IsAnyModeActive(SYSALIN.Client.Player.Interactions.InteractionMode.WorldNavigation))
            {
                Complete();
            }
        }
    }
}
