public partial class GameSessionSector
{
    /// <summary>
    /// The sector's id in the localization keys of its mission: its index in the route.
    /// </summary>
    public int id => SectorIndex;
}
