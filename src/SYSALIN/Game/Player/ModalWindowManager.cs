using System;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Shows one modal window at a time: its title, text, icon, values and the callback that its
    /// confirm button runs.
    /// </summary>
    public static class ModalWindowManager
    {
        /// <summary>
        /// The window on screen.
        /// </summary>
        public class Window
        {
            public string Title;
            public string Message;
            public Enums.CgModalIconType Icon;
            public Vector2 Values;
            public DepotReplicator.ReplicateBlueprintsCallback Callback;
            public bool Blocking;
        }

        public static Window Current;

        public static event Action<Window> OnWindowShown;

        public static void ShowWindow(string title, string message, Enums.CgModalIconType icon, Vector2 values,
            DepotReplicator.ReplicateBlueprintsCallback callback, bool blocking)
        {
            Current = new Window
            {
                Title = title,
                Message = message,
                Icon = icon,
                Values = values,
                Callback = callback,
                Blocking = blocking,
            };
            OnWindowShown?.Invoke(Current);
        }

        /// <summary>
        /// The confirm button: runs the window's callback and closes it.
        /// </summary>
        public static void Confirm()
        {
            var window = Current;
            Current = null;
            window?.Callback?.Invoke();
        }
    }
}
