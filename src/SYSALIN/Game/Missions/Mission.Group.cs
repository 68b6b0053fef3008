namespace SYSALIN.Game.Missions
{
    public partial class Mission
    {
        /// <summary>
        /// The group the running missions are shown under.
        /// </summary>
        public static MissionGroup MissionGroup { get; } = new MissionGroup();
    }
}
