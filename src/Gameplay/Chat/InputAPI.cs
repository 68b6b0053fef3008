using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;

namespace Gameplay.Chat
{
    /// <summary>
    /// The chat's input: bindings of callbacks to input actions (each held while its conditions
    /// hold) and the events of input seeds (an input context handed to or taken from a subscriber).
    /// </summary>
    public static class InputAPI
    {
        /// <summary>
        /// Whether the reference points at an action.
        /// </summary>
        public static bool Exists(InputActionReference reference)
        {
            return reference != null && reference.action != null;
        }

        /// <summary>
        /// The input seed events, keyed by the subscriber's modifier.
        /// </summary>
        public static class Events
        {
            public static readonly KeyedEvent OnInputSeedUpdated = new KeyedEvent();
            public static readonly KeyedEvent OnInputSeedRemoved = new KeyedEvent();
        }

        /// <summary>
        /// Callbacks bound to the performed phase of input actions.
        /// </summary>
        public static class Binding
        {
            /// <summary>
            /// One binding: the action, the callback, its owner and the handler added to the
            /// action.
            /// </summary>
            public class Bound
            {
                public InputAction Action;
                public Delegate Callback;
                public object Owner;
                public Action<InputAction.CallbackContext> Handler;
            }

            public static readonly List<Bound> Bindings = new List<Bound>();

            /// <summary>
            /// Runs the callback each time the action is performed while every condition holds.
            /// A callback already bound to the action is not bound twice.
            /// </summary>
            public static void _Bind(InputActionReference reference, Action<InputAction.CallbackContext> callback, object owner, InputConditions conditions = null)
            {
                if (!Exists(reference) || callback == null)
                {
                    return;
                }

                InputAction action = reference.action;
                if (Bindings.Any(b => b.Action == action && Equals(b.Callback, callback)))
                {
                    return;
                }

                Action<InputAction.CallbackContext> handler = context =>
                {
                    if (conditions == null || conditions.Hold())
                    {
                        callback(context);
                    }
                };
                action.performed += handler;
                Bindings.Add(new Bound { Action = action, Callback = callback, Owner = owner, Handler = handler });
            }

            /// <summary>
            /// Removes the callback's binding to the action; false when it had none.
            /// </summary>
            public static bool _TryRemove<T>(InputActionReference reference, Action<T> callback)
            {
                if (!Exists(reference) || callback == null)
                {
                    return false;
                }

                InputAction action = reference.action;
                Bound bound = Bindings.FirstOrDefault(b => b.Action == action && Equals(b.Callback, callback));
                if (bound == null)
                {
                    return false;
                }

                action.performed -= bound.Handler;
                Bindings.Remove(bound);
                return true;
            }
        }
    }

    /// <summary>
    /// The conditions an input binding is held under; all must hold.
    /// </summary>
    public class InputConditions
    {
        public readonly Func<bool>[] Conditions;

        public InputConditions(params Func<bool>[] conditions)
        {
            Conditions = conditions ?? Array.Empty<Func<bool>>();
        }

        public bool Hold()
        {
            return Conditions.All(condition => condition == null || condition());
        }
    }

    /// <summary>
    /// The chat's input subscriber: the modifier its input seed events are keyed by.
    /// </summary>
    public static class ChatInput
    {
        public static class ChatInputSubscriber
        {
            public const string ChatInputRequestModifier = nameof(ChatInputRequestModifier);
        }
    }

    /// <summary>
    /// The kinds of device an input request can answer to.
    /// </summary>
    public enum EInputRequestResponder
    {
        KeyboardAndMouse,
        Gamepad,
        Touch
    }

    /// <summary>
    /// Conditions of the user interface on the player's input.
    /// </summary>
    public static class UICondition
    {
        public static readonly InputMethodCondition InputMethod = new InputMethodCondition();

        /// <summary>
        /// Which kind of device the player is using (the device last used, CGInput.ActiveDevice).
        /// </summary>
        public class InputMethodCondition
        {
            public bool Checked(EInputRequestResponder responder)
            {
                switch (responder)
                {
                    case EInputRequestResponder.Gamepad:
                        return CGInput.ActiveDevice == CGInput.InputDevice.Gamepad;
                    case EInputRequestResponder.Touch:
                        return CGInput.ActiveDevice == CGInput.InputDevice.Touch;
                    default:
                        return CGInput.ActiveDevice == CGInput.InputDevice.Keyboard || CGInput.ActiveDevice == CGInput.InputDevice.Mouse;
                }
            }
        }
    }
}
