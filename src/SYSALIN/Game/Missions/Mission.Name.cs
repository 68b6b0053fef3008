namespace SYSALIN.Game.Missions
{
    public partial class Mission
    {
        /// <summary>
        /// The mission's name as shown; empty without one.
        /// </summary>
        public string Name => MissionName != null ? MissionName.String : string.Empty;
    }
}
