using System;
using UnityEngine.Events;

namespace Interactions
{
    public partial class LongPressSwitchClicker
    {
        /// <summary>
        /// Raised with OnThresholdReached: the hold has crossed the auto-complete threshold.
        /// </summary>
        public event Action OnAutoCompleteThresholdReached
        {
            add => (OnThresholdReached ??= new UnityEvent()).AddListener(AsUnityAction(value));
            remove => OnThresholdReached?.RemoveListener(AsUnityAction(value));
        }

        /// <summary>
        /// Raised with OnResetReached: the switch has reset after completing.
        /// </summary>
        public event Action ResetReached
        {
            add => (OnResetReached ??= new UnityEvent()).AddListener(AsUnityAction(value));
            remove => OnResetReached?.RemoveListener(AsUnityAction(value));
        }

        /// <summary>
        /// The same target and method as a UnityAction, so adding and removing one handler match.
        /// </summary>
        private static UnityAction AsUnityAction(Action action)
        {
            return action == null ? null : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), action.Target, action.Method);
        }
    }
}
