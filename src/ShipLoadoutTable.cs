using System.Collections.Generic;
using ResourceAssets;

/// <summary>
/// The loadout chosen on a ship for each loadout id.
/// </summary>
public class ShipLoadoutTable
{
    private readonly Dictionary<UniqueID, ShipLoadoutDataDef> _loadouts = new Dictionary<UniqueID, ShipLoadoutDataDef>();

    /// <summary>
    /// The loadout stored for the id, or null.
    /// </summary>
    public ShipLoadoutDataDef GetLoadout(UniqueID id)
    {
        return _loadouts.TryGetValue(id, out var loadout) ? loadout : null;
    }

    public void SetLoadout(UniqueID id, ShipLoadoutDataDef loadout)
    {
        _loadouts[id] = loadout;
    }
}
