using System;

namespace SYSALIN.Game.Scenarios
{
    public partial class CrewGame
    {
        public partial class CrewSession
        {
            /// <summary>
            /// Raised when an objective of the session reports a new state.
            /// </summary>
            public event Action<Objective, ObjectiveState> ObjectiveStateChanged;

            /// <summary>
            /// Tells the listeners that the objective reached the state.
            /// </summary>
            public void ReportObjectiveState(Objective objective, ObjectiveState state)
            {
                ObjectiveStateChanged?.Invoke(objective, state);
            }
        }
    }
}
