// Stand-in for the game's modified Opsive ability (Opsive.UltimateCharacterController.Character.Abilities): the queue of actions an ability runs in order.
namespace Opsive.UltimateCharacterController.Character.Abilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Actions an ability runs in order. An action enqueued while another runs waits for it; the
    /// stand-in runs the queue at once (there is no frame loop), handing each action its priority.
    /// </summary>
    public class AbilityActionQueue
    {
        private readonly Queue<KeyValuePair<int, Action<int>>> _pending = new Queue<KeyValuePair<int, Action<int>>>();
        private bool _running;

        /// <summary>
        /// Number of actions waiting.
        /// </summary>
        public int Count => _pending.Count;

        /// <summary>
        /// Enqueues the action and runs the queue unless it is already running; with runNow the action
        /// runs at once even while another action runs. False for a null action.
        /// </summary>
        public bool TryEnqueue(int priority, Action<int> action, bool runNow = false)
        {
            if (action == null)
            {
                return false;
            }
            if (runNow)
            {
                action(priority);
                return true;
            }
            _pending.Enqueue(new KeyValuePair<int, Action<int>>(priority, action));
            if (_running)
            {
                return true;
            }
            _running = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var next = _pending.Dequeue();
                    next.Value(next.Key);
                }
            }
            finally
            {
                _running = false;
            }
            return true;
        }
    }
}
