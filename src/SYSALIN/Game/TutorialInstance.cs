using System;
using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// A tutorial under way: the step it is at and the actions waiting for their step.
    /// </summary>
    public class TutorialInstance
    {
        /// <summary>
        /// The index of the tutorial step under way.
        /// </summary>
        public int CurrentID;

        public readonly List<Action> ScheduledActions = new List<Action>();

        /// <summary>
        /// Runs the waiting actions, in the order they were scheduled, and clears them.
        /// </summary>
        public void TriggerScheduledActions()
        {
            var actions = ScheduledActions.ToArray();
            ScheduledActions.Clear();
            foreach (var action in actions)
            {
                action?.Invoke();
            }
        }
    }
}
