namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The heading of the hub's stages.
    /// </summary>
    public partial class MissionCategory
    {
        public static readonly MissionCategory Hub = new MissionCategory();
    }
}
