using System;
using System.Collections;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Waits for a condition, such as a reference resolving, and then runs what waits for it.
    /// </summary>
    public class ResolveCondition
    {
        private readonly Func<bool> _condition;

        public ResolveCondition(Func<bool> condition)
        {
            _condition = condition;
        }

        public bool IsTrue => _condition();

        /// <summary>
        /// Runs the action at once when the condition holds, else on the first frame it does.
        /// </summary>
        public void CallWhenTrue(Action action)
        {
            if (IsTrue)
            {
                action?.Invoke();
                return;
            }

            CoroutineHelper.Current.RunCoroutine(WaitThenRun(action));
        }

        private IEnumerator WaitThenRun(Action action)
        {
            yield return new WaitUntil(_condition);
            action?.Invoke();
        }
    }
}
