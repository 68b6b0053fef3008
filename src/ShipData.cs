using System.Collections.Generic;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using UnityEngine;

/// <summary>
/// What the local player's ship holds; Main is null while the player has no ship.
/// </summary>
public partial class ShipData
{
    public readonly GameObject Ship;

    public ShipData(GameObject ship)
    {
        Ship = ship;
    }

    public static ShipData Main
    {
        get
        {
            var player = LocalPlayer.Instance;
            if (player == null || player.ActiveShip == null)
                return null;
            return new ShipData(player.ActiveShip.gameObject);
        }
    }

    /// <summary>
    /// The carryable objects aboard the ship.
    /// </summary>
    public List<CarryableObject> Carryables => new List<CarryableObject>(Ship.GetComponentsInChildren<CarryableObject>());
}
