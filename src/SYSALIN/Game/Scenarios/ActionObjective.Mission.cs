namespace SYSALIN.Game.Scenarios
{
    public partial class ActionObjective
    {
        /// <summary>
        /// The mission the objective runs; null for an objective without one.
        /// </summary>
        public MissionData mission;
    }
}
