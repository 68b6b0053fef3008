namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The owning mission and the state's phase as networked objectives set them, and the check of
    /// how the behaviour came out.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// The mission this behaviour runs in.
        /// </summary>
        public Mission mission => OwnerMission;

        /// <summary>
        /// True on the client that runs the missions for everyone: the master client.
        /// </summary>
        public bool IsInstigator() => Photon.Pun.PhotonNetwork.IsMasterClient;

        /// <summary>
        /// The difficulty the mission is played at: its scenario's, else normal.
        /// </summary>
        public DifficultyModifier Difficulty => mission is Scenario scenario ? scenario.ActiveDifficultyModifier : DifficultyModifier.Normal;

        /// <summary>
        /// The phase of the state that runs this behaviour; setting it moves the state there,
        /// and the state's phase reaches the other clients with the state's data.
        /// </summary>
        public MissionPhase RPCState
        {
            get => OwnerBehaviourState != null ? OwnerBehaviourState.Phase : MissionPhase.Inactive;
            set
            {
                _isComplete = value.HasFlag(MissionPhase.Completed);
                _isFailed = value.HasFlag(MissionPhase.Failed);
                OwnerBehaviourState?.SetPhase(value);
            }
        }

        /// <summary>
        /// True when the behaviour's state has come out with any of the given results: Completed
        /// when its phase is completed, Failed when failed.
        /// </summary>
        public bool Validate(MissionResultFlags results)
        {
            MissionResultFlags current = 0;
            if (RPCState.HasFlag(MissionPhase.Completed))
                current |= MissionResultFlags.Completed;
            if (RPCState.HasFlag(MissionPhase.Failed))
                current |= MissionResultFlags.Failed;
            return (current & results) != 0;
        }
    }
}
