using ResourceAssets;

/// <summary>
/// Every ship loadout the game defines, from the ship loadout container.
/// </summary>
public class ShipDataTable
{
    public static ShipDataTable Instance { get; } = new ShipDataTable();

    /// <summary>
    /// The container's ship loadouts; empty when no container is loaded.
    /// </summary>
    public ShipLoadoutDataDef[] Ships
    {
        get
        {
            var container = ResourceSingleton.GetContainer<ShipLoadoutDataContainer>();
            return container != null && container.Assets != null ? container.Assets.ToArray() : new ShipLoadoutDataDef[0];
        }
    }
}
