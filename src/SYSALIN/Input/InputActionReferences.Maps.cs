using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public partial class InputActionReferences
    {
        [Header("UI")]
        public InputActionReference LookOutsideShipReference;
        public InputActionReference ReturnToShipReference;

        [System.NonSerialized]
        private readonly Dictionary<string, InputAction> unboundActions = new Dictionary<string, InputAction>();

        /// <summary>
        /// The UI actions, by name.
        /// </summary>
        public UIActions UI => new UIActions(this);

        /// <summary>
        /// The movement actions, by name.
        /// </summary>
        public MovementActions Movement => new MovementActions(this);

        /// <summary>
        /// The reference's action; without a reference, one action of that name made here and kept,
        /// so listeners and presses still meet.
        /// </summary>
        private InputAction ActionOf(InputActionReference reference, string name)
        {
            if (reference != null && reference.action != null)
            {
                return reference.action;
            }
            if (!unboundActions.TryGetValue(name, out var action))
            {
                action = new InputAction(name);
                unboundActions[name] = action;
            }
            return action;
        }

        /// <summary>
        /// The UI action map.
        /// </summary>
        public class UIActions
        {
            private readonly InputActionReferences references;

            public UIActions(InputActionReferences references)
            {
                this.references = references;
            }

            public InputAction LookOutsideShip => references.ActionOf(references.LookOutsideShipReference, nameof(LookOutsideShip));

            public InputAction ReturnToShip => references.ActionOf(references.ReturnToShipReference, nameof(ReturnToShip));
        }

        /// <summary>
        /// The movement action map: the camera axes are the camera view references.
        /// </summary>
        public class MovementActions
        {
            private readonly InputActionReferences references;

            public MovementActions(InputActionReferences references)
            {
                this.references = references;
            }

            public InputAction CameraVertical => references.ActionOf(references.CameraViewVertical, nameof(CameraVertical));

            public InputAction CameraHorizontal => references.ActionOf(references.CameraViewHorizontal, nameof(CameraHorizontal));
        }
    }
}
