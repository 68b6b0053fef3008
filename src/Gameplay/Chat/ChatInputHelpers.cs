using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace Gameplay.Chat
{
    /// <summary>
    /// The on-screen keyboard used for text entry with a gamepad: DisplayKeyboard shows it with a
    /// starting text and keeps the callback that Submit hands the typed text to.
    /// </summary>
    public class GamepadKeyboardController
    {
        private static GamepadKeyboardController instance;

        public static GamepadKeyboardController Instance
        {
            get => instance ??= new GamepadKeyboardController();
            set => instance = value;
        }

        /// <summary>
        /// The text field the keyboard types into; null while it types for no field.
        /// </summary>
        public static TextField ActiveTextField { get; set; }

        public static TextField GetActiveTextField()
        {
            return ActiveTextField;
        }

        public bool IsDisplayed { get; private set; }
        public string Text { get; private set; } = string.Empty;
        public Action<string> OnSubmitted;

        public void DisplayKeyboard(string text, Action<string> onSubmitted)
        {
            Text = text ?? string.Empty;
            OnSubmitted = onSubmitted;
            IsDisplayed = true;
        }

        /// <summary>
        /// The player confirmed the text: the keyboard closes and the callback gets the text.
        /// </summary>
        public void Submit(string text)
        {
            IsDisplayed = false;
            Action<string> callback = OnSubmitted;
            OnSubmitted = null;
            callback?.Invoke(text);
        }
    }

    /// <summary>
    /// The switch between the 2D text input and none, announced to the input's listeners.
    /// </summary>
    public static class Input2dTxt
    {
        public static class Events
        {
            /// <summary>
            /// Raised with "2dInput" when text goes to the 2D input, or "None".
            /// </summary>
            public static readonly UnityEvent<string> Inputtxt = new UnityEvent<string>();
        }
    }

    /// <summary>
    /// An input of a terminal's UI; Interact uses it (as pressing it would).
    /// </summary>
    public class TerminalUIInput : MonoBehaviour
    {
        public UnityEvent OnInteract = new UnityEvent();

        public void Interact()
        {
            OnInteract?.Invoke();
        }
    }

    /// <summary>
    /// The points of a frame an action can be put off to.
    /// </summary>
    public static class DeferredFrame
    {
        public enum DeferredLateUpdatePhase
        {
            QueueToNextFrame,
            QueueToEndOfFrame
        }
    }

    /// <summary>
    /// Runs an action later in the frame (at its end) or on the next frame.
    /// </summary>
    public static class DeferredAction
    {
        public static void Submit(DeferredFrame.DeferredLateUpdatePhase phase, Action action)
        {
            if (action == null)
            {
                return;
            }

            CoroutineHelper.Current.StartCoroutine(Run(phase, action));
        }

        private static IEnumerator Run(DeferredFrame.DeferredLateUpdatePhase phase, Action action)
        {
            if (phase == DeferredFrame.DeferredLateUpdatePhase.QueueToEndOfFrame)
            {
                yield return new WaitForEndOfFrame();
            }
            else
            {
                yield return null;
            }

            action();
        }
    }
}
