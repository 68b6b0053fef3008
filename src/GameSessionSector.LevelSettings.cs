/// <summary>
/// GameSessionSector's level settings, which the survivor quest raises wave by wave.
/// </summary>
public partial class GameSessionSector
{
    public SectorLevelSettings LevelSettings { get; } = new SectorLevelSettings();
}
