/// <summary>
/// Separate random streams for encounter decisions, so drawing for one purpose does not shift
/// the numbers drawn for another.
/// </summary>
public class EncounterRngCoordinator
{
    /// <summary>
    /// Picks which encounter a sector gets.
    /// </summary>
    public System.Random sectorWideEncounterSelection = new System.Random();

    /// <summary>
    /// Places and turns spawned objects.
    /// </summary>
    public System.Random spawning = new System.Random();
}
