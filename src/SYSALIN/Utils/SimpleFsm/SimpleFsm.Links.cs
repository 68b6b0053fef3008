using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Utils.SimpleFsm
{
    public partial class SimpleFsm
    {
        /// <summary>
        /// The machine's name, for logs.
        /// </summary>
        public readonly string Name;

        public SimpleFsm()
        {
        }

        public SimpleFsm(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Every state the machine knows.
        /// </summary>
        public List<State> AllStates => states.Keys.ToList();

        /// <summary>
        /// Adds the state when the machine does not know it yet.
        /// </summary>
        public State Register(State state)
        {
            if (state != null && !states.ContainsKey(state))
            {
                states[state] = new List<Transition>();
            }
            return state;
        }

        /// <summary>
        /// Links the two states both ways under one condition: the machine moves from the first to
        /// the second when it holds, and back when it no longer does.
        /// </summary>
        public void AddBidirectional(State first, State second, TransitionDelegate condition)
        {
            AddUnidirectional(first, second, condition);
            AddUnidirectional(second, first, () => !condition());
        }

        /// <summary>
        /// Moves from one state to the other when the condition holds.
        /// </summary>
        public Transition AddUnidirectional(State from, State to, TransitionDelegate condition)
        {
            Register(from);
            Register(to);
            return AddTransition(from, to, condition);
        }

        /// <summary>
        /// Goes to the state now (a state the machine did not know is added first).
        /// </summary>
        public void RequestStateChange(State state)
        {
            TransitionTo(Register(state));
        }

        public void SetState(State state, bool forceEnter = false)
        {
            TransitionTo(Register(state), forceEnter);
        }

        /// <summary>
        /// One step: the first transition whose condition holds is taken, then the current
        /// state's update runs. A stopped machine does nothing.
        /// </summary>
        public void Update()
        {
            if (currentState == null)
            {
                return;
            }
            EvaluateTransitions();
            UpdateFsm();
        }

        public void UpdateState() => Update();
    }
}
