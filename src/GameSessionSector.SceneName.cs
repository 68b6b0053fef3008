public partial class GameSessionSector
{
    /// <summary>
    /// The name of the sector's scene: its SectorName.
    /// </summary>
    public string sceneName => SectorName;
}
