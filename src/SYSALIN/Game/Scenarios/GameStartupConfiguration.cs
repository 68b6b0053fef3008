using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// How the game was started: the flows it uses.
    /// </summary>
    public class GameStartupConfiguration
    {
        public readonly List<FlowStates> FlowStates = new List<FlowStates>();

        /// <summary>
        /// Whether the game uses the flow; when no flow was configured, the answer given as the
        /// default.
        /// </summary>
        public bool UsingFlowState(FlowStates state, bool whenUnconfigured)
        {
            return FlowStates.Count == 0 ? whenUnconfigured : FlowStates.Contains(state);
        }
    }
}
