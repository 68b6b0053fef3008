namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The state's outcome as the mission list reads it.
    /// </summary>
    public partial class MissionBehaviourState
    {
        /// <summary>
        /// Success once completed, fail once failed, none before.
        /// </summary>
        public MissionBehaviourResult result =>
            Phase.HasFlag(MissionPhase.Completed) ? MissionBehaviourResult.success :
            Phase.HasFlag(MissionPhase.Failed) ? MissionBehaviourResult.fail :
            MissionBehaviourResult.none;
    }
}
