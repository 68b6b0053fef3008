/// <summary>
/// GameSessionSector's compiled settings (death loot and its rolls).
/// </summary>
public partial class GameSessionSector
{
    public CompiledSectorData CompiledSectorData { get; set; } = new CompiledSectorData();
}
