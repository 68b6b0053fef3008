using System;

namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// Raised with an objective and its new state when any objective changes state.
        /// </summary>
        public static event Action<Objective, ObjectiveState> OnObjectiveStateChanged;
    }
}
