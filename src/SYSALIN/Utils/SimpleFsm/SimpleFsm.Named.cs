using System.Collections.Generic;

namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// States by name: added under a name, linked by transitions made toward a named state, and
    /// entered by name.
    /// </summary>
    public partial class SimpleFsm
    {
        public readonly Dictionary<string, State> statesByName = new Dictionary<string, State>();

        /// <summary>
        /// Adds the state under the name (its name too, when it has none).
        /// </summary>
        public State AddState(string stateName, State state)
        {
            if (state == null)
                return null;
            if (string.IsNullOrEmpty(state.name))
                state.name = stateName;
            statesByName[stateName] = state;
            return Register(state);
        }

        /// <summary>
        /// A transition toward the named state, taken when the decision holds; it belongs to no
        /// state until added with AddTransition.
        /// </summary>
        public Transition CreateTransition(BoolDecision decision, string toStateName)
        {
            statesByName.TryGetValue(toStateName, out var to);
            return new Transition(null, to, decision.Decide);
        }

        /// <summary>
        /// Adds the transition to the named state's transitions.
        /// </summary>
        public Transition AddTransition(Transition transition, string fromStateName)
        {
            if (transition == null || !statesByName.TryGetValue(fromStateName, out var from))
                return null;
            return AddTransition(from, transition.To, transition.Condition);
        }

        /// <summary>
        /// Goes to the named state now.
        /// </summary>
        public void ChangeState(string stateName)
        {
            if (statesByName.TryGetValue(stateName, out var state))
                TransitionTo(state);
        }
    }
}
