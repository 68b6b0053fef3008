namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Missions shown together, under one category heading.
    /// </summary>
    public class MissionGroup
    {
        public MissionCategory MissionCategory { get; } = new MissionCategory();
    }
}
