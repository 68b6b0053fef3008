using SYSALIN.Game.Scenarios;

namespace SYSALIN.Game.Missions
{
    public partial class Mission
    {
        /// <summary>
        /// The objective this mission belongs to.
        /// </summary>
        public Objective objective;

        private bool _subscribed;

        /// <summary>
        /// Listens to the phases of its behaviours; a second call while listening does nothing.
        /// </summary>
        public void StartSubscriptions()
        {
            if (_subscribed || BehaviourStates == null)
                return;

            _subscribed = true;
            foreach (var state in BehaviourStates)
            {
                state.OnPhaseStarted += OnBehaviourStatePhaseChanged;
                state.OnPhaseEnded += OnBehaviourStatePhaseChanged;
            }
        }

        /// <summary>
        /// Stops listening to the phases of its behaviours.
        /// </summary>
        public void EndSubscriptions()
        {
            if (!_subscribed || BehaviourStates == null)
                return;

            _subscribed = false;
            foreach (var state in BehaviourStates)
            {
                state.OnPhaseStarted -= OnBehaviourStatePhaseChanged;
                state.OnPhaseEnded -= OnBehaviourStatePhaseChanged;
            }
        }
    }
}
