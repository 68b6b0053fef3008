using System;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Game.Player;

/// <summary>
/// PlayerShipManager as the hub's ship selection reads it: the ships the player owns, loaded from
/// the player's own record and the starter ships, and the notice of a new one.
/// </summary>
public partial class PlayerShipManager
{
    /// <summary>
    /// Raised each time a ship not unlocked before becomes available.
    /// </summary>
    public static event Action AvailableNewShipUnlocked;

    /// <summary>
    /// The ships unlocked so far, in no set order.
    /// </summary>
    public List<ShipLoadoutDataRef> PlayerOwnedShips()
    {
        var ships = new List<ShipLoadoutDataRef>();
        foreach (GUIDUnion guid in UnlockedShips)
        {
            ships.Add(new ShipLoadoutDataRef { guid = guid });
        }
        return ships;
    }

    /// <summary>
    /// Unlocks the ships the player's record says it owns.
    /// </summary>
    public void LoadShipManager(ShipCustomizationWrapper wrapper)
    {
        if (wrapper == null)
            return;

        foreach (GUIDUnion guid in wrapper.OwnedShips)
        {
            UnlockShip(guid);
        }
    }

    /// <summary>
    /// Unlocks every ship the unlock container does not lock: these are available from the start.
    /// </summary>
    public void UnlockStarterShips()
    {
        var container = ResourceSingleton.GetContainer<ShipLoadoutDataContainer>();
        if (container == null)
            return;

        foreach (ShipLoadoutDataDef def in container.GetUnlockedShipDefinitionsFromHighestRankPlayer())
        {
            UnlockShip(def.guid);
        }
    }
}
