namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The completion vocabulary that behaviours use: they mark themselves complete or failed, and
    /// the owning state's phase follows.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        [System.NonSerialized] public bool _isComplete;
        [System.NonSerialized] public bool _isFailed;

        /// <summary>
        /// Setting it moves the owning state to Completed, or a completed state back to Active.
        /// </summary>
        public bool IsComplete
        {
            get => _isComplete;
            set
            {
                _isComplete = value;
                if (OwnerBehaviourState == null)
                    return;
                if (value)
                    OwnerBehaviourState.SetPhase(MissionPhase.Completed);
                else if (OwnerBehaviourState.Phase == MissionPhase.Completed)
                    OwnerBehaviourState.SetPhase(MissionPhase.Active);
            }
        }

        public bool Completed
        {
            get => IsComplete;
            set => IsComplete = value;
        }

        /// <summary>
        /// Setting it moves the owning state to Failed.
        /// </summary>
        public bool Failed
        {
            get => _isFailed;
            set
            {
                _isFailed = value;
                if (value)
                    OwnerBehaviourState?.SetPhase(MissionPhase.Failed);
            }
        }

        /// <summary>
        /// True while the owning state is active, which is when a behaviour reacts to the game.
        /// </summary>
        public bool Enabled => OwnerBehaviourState != null && OwnerBehaviourState.Phase == MissionPhase.Active;

        public void Complete()
        {
            IsComplete = true;
            InvokeUpdated();
        }

        public void Finish()
        {
            Complete();
        }
    }
}
