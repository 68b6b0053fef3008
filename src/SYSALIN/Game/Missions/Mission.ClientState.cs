namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The mission as this client offers it: where it stands, how its reward is given, and whether
    /// it shows during a dialog.
    /// </summary>
    public partial class Mission
    {
        /// <summary>
        /// Where the mission stands for the player; available until offered.
        /// </summary>
        public readonly EventVariable<MissionResult> CurrentState = new EventVariable<MissionResult> { value = MissionResult.Available };

        /// <summary>
        /// Set when the reward is given for each success rather than once, locally, at the end.
        /// </summary>
        public readonly EventVariable<bool> RewardPerSuccess = new EventVariable<bool>();

        public bool VisibleDuringDialog;

        /// <summary>
        /// True when the result asked for is the one the mission already stands at: accepting an
        /// accepted mission, or declining a declined one.
        /// </summary>
        public bool IsOppositeResult(MissionResult result)
        {
            var current = CurrentState.Value;
            return (result == MissionResult.Accepted && current == MissionResult.Accepted)
                || (result == MissionResult.Declined && current == MissionResult.Declined);
        }
    }
}
