/// <summary>
/// The ship's stats as the supplies read them: what a repair costs in alloys.
/// </summary>
public class ShipStatsManager
{
    public static ShipStatsManager Instance { get; } = new ShipStatsManager();

    public int RepairCost;
}
