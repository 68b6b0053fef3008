namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        /// <summary>
        /// The objective this classifier was built for.
        /// </summary>
        public Objective objective;

        /// <summary>
        /// Whether the objective it was built for is the session's main objective.
        /// </summary>
        public bool IsForMainObjective;

        /// <summary>
        /// Whether its counters were sent to the other clients since it last started.
        /// </summary>
        public bool CountersUpdateSent;

        /// <summary>
        /// Checks the classifier before it listens to anything.
        /// </summary>
        public void PrepareSubscriptions()
        {
            Validate();
        }

        /// <summary>
        /// Starts listening to its conditions when it is set to start active.
        /// </summary>
        public void StartSubscriptions()
        {
            if (startActive)
            {
                Activate();
            }
        }

        /// <summary>
        /// Stops listening to its conditions and winds its actions down.
        /// </summary>
        public void EndSubscriptions()
        {
            Deactivate(true);
        }
    }
}
