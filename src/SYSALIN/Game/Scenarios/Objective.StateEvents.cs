using System;

namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// Raised with an objective and its new state when any objective changes state.
        /// </summary>
        public static event Action<Objective, ObjectiveState> OnObjectiveStateChanged;

        /// <summary>
        /// Tells the listeners of OnObjectiveStateChanged the state the objective has reached.
        /// </summary>
        public void NotifyStateChanged()
        {
            OnObjectiveStateChanged?.Invoke(this, State);
        }
    }
}
