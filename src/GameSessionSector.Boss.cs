/// <summary>
/// The boss a sector holds, or null in a sector without one.
/// </summary>
public partial class GameSessionSector
{
    public SectorBoss Boss { get; set; }
}
