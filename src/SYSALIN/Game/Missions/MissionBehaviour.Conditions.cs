using System.Collections;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The condition vocabulary of polled behaviours: whether their condition is met, meeting it
    /// and losing it again, and checking what they were set up with.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// True while the behaviour's condition is met (the behaviour stands complete).
        /// </summary>
        public bool IsMet => IsComplete;

        /// <summary>
        /// Marks the condition met; meeting it again changes nothing.
        /// </summary>
        public void Evaluate()
        {
            if (!IsComplete)
            {
                Complete();
            }
        }

        /// <summary>
        /// Marks the condition no longer met, so the owning state goes back to active.
        /// </summary>
        public void Reset()
        {
            if (IsComplete)
            {
                IsComplete = false;
                InvokeUpdated();
            }
        }

        /// <summary>
        /// Hands the value back; logs the message as an error when it is missing (null, or an
        /// empty collection).
        /// </summary>
        public T Validate<T>(T value, string message)
        {
            bool missing = value == null || (value is ICollection collection && collection.Count == 0);
            if (missing)
            {
                Debug.LogError($"{GetType().Name}: {message}");
            }
            return value;
        }
    }
}
