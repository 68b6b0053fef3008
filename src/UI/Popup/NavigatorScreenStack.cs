using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UI.Popup
{
    /// <summary>
    /// The screens opened over a navigator, last on top: popups push themselves on it and pop
    /// themselves off. A popped menu screen is hidden; any other popped popup is deactivated.
    /// </summary>
    public static class NavigatorScreenStack
    {
        private static readonly ConditionalWeakTable<NavigatorVE, List<MonoBehaviour>> _stacks = new();

        private static List<MonoBehaviour> Stack(NavigatorVE navigator) => _stacks.GetOrCreateValue(navigator);

        public static bool TryGetCurrent(this NavigatorVE navigator, out MonoBehaviour current)
        {
            List<MonoBehaviour> stack = Stack(navigator);
            current = stack.Count > 0 ? stack[stack.Count - 1] : null;
            return current != null;
        }

        public static void PushLast(this NavigatorVE navigator, MonoBehaviour screen)
        {
            List<MonoBehaviour> stack = Stack(navigator);
            stack.Remove(screen);
            stack.Add(screen);
        }

        /// <summary>
        /// Puts the screen in place of the one on top (on top of an empty stack).
        /// </summary>
        public static void SetCurrent(this NavigatorVE navigator, MonoBehaviour screen)
        {
            List<MonoBehaviour> stack = Stack(navigator);
            stack.Remove(screen);
            if (stack.Count > 0)
            {
                stack[stack.Count - 1] = screen;
            }
            else
            {
                stack.Add(screen);
            }
        }

        /// <summary>
        /// Takes the top screen off and hides it; false when nothing is open.
        /// </summary>
        public static bool TryPopCurrent(this NavigatorVE navigator, bool force, out MonoBehaviour current)
        {
            if (!navigator.TryGetCurrent(out current))
            {
                return false;
            }
            Stack(navigator).RemoveAt(Stack(navigator).Count - 1);
            if (current is MenuScreen screen)
            {
                screen.SetVisibility(false);
            }
            else
            {
                current.gameObject.SetActive(false);
            }
            return true;
        }

        public static bool PopCurrent(this NavigatorVE navigator)
        {
            return navigator.TryPopCurrent(false, out _);
        }
    }
}
