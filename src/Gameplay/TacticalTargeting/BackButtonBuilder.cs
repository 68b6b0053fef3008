using System;
using System.Collections.Generic;

namespace Gameplay.TacticalTargeting
{
    /// <summary>
    /// What the back button does: the step pushed last is undone first.
    /// </summary>
    public static class BackButtonBuilder
    {
        private static readonly Stack<Action> s_steps = new Stack<Action>();

        public static void Push(Action back)
        {
            if (back != null)
            {
                s_steps.Push(back);
            }
        }

        /// <summary>
        /// Pushes a step that answers whether it could be taken; the answer is not needed here.
        /// </summary>
        public static void Push(Func<bool> back)
        {
            if (back != null)
            {
                s_steps.Push(() => back());
            }
        }

        /// <summary>
        /// Runs the step pushed last; false when there is none.
        /// </summary>
        public static bool Back()
        {
            if (s_steps.Count == 0)
            {
                return false;
            }
            s_steps.Pop().Invoke();
            return true;
        }
    }
}
