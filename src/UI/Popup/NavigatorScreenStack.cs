using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UI.Popup
{
    /// <summary>
    /// The screens opened over a navigator, last on top: popups push themselves on it and pop
    /// themselves off, and a popup that is popped is hidden.
    /// </summary>
    public static class NavigatorScreenStack
    {
        private static readonly ConditionalWeakTable<NavigatorVE, List<MenuScreen>> _stacks = new();

        private static List<MenuScreen> Stack(NavigatorVE navigator) => _stacks.GetOrCreateValue(navigator);

        public static bool TryGetCurrent(this NavigatorVE navigator, out MenuScreen current)
        {
            List<MenuScreen> stack = Stack(navigator);
            current = stack.Count > 0 ? stack[stack.Count - 1] : null;
            return current != null;
        }

        public static void PushLast(this NavigatorVE navigator, MenuScreen screen)
        {
            List<MenuScreen> stack = Stack(navigator);
            stack.Remove(screen);
            stack.Add(screen);
        }

        /// <summary>
        /// Puts the screen in place of the one on top (on top of an empty stack).
        /// </summary>
        public static void SetCurrent(this NavigatorVE navigator, MenuScreen screen)
        {
            List<MenuScreen> stack = Stack(navigator);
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
        public static bool TryPopCurrent(this NavigatorVE navigator, bool force, out MenuScreen current)
        {
            if (!navigator.TryGetCurrent(out current))
            {
                return false;
            }
            Stack(navigator).RemoveAt(Stack(navigator).Count - 1);
            current.SetVisibility(false);
            return true;
        }

        public static bool PopCurrent(this NavigatorVE navigator)
        {
            return navigator.TryPopCurrent(false, out _);
        }
    }
}
