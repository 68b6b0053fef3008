using System;
using System.Collections.Generic;
using ResourceAssets;

/// <summary>
/// PlayerShipManager's record of the ships unlocked during the session.
/// </summary>
public partial class PlayerShipManager
{
    public readonly HashSet<GUIDUnion> UnlockedShips = new HashSet<GUIDUnion>();

    public event Action<GUIDUnion> OnShipUnlocked;

    /// <summary>
    /// Records the ship as unlocked; listeners hear only of a ship not unlocked before.
    /// </summary>
    public void UnlockShip(GUIDUnion shipGuid)
    {
        if (UnlockedShips.Add(shipGuid))
        {
            OnShipUnlocked?.Invoke(shipGuid);
            AvailableNewShipUnlocked?.Invoke();
        }
    }
}
