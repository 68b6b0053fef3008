namespace SYSALIN.Profile
{
    /// <summary>
    /// A player's session statistics that building changes: the grids they built and their
    /// experience.
    /// </summary>
    public class ProfileStats
    {
        public readonly EventVariable<int> TotalGridsConstructed = new EventVariable<int>();

        public readonly XPManager XPManager = new XPManager();
    }
}
