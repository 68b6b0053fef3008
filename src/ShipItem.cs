using SYSALIN.Game.Player;

/// <summary>
/// An owned ship as it is written to the player's inventory: its id and the store it came from.
/// </summary>
public class ShipItem
{
    public GUIDUnion Guid;

    public PlatformFlags FromPlatform;

    public ShipItem(ShipInventory.OwnedShip ship)
    {
        Guid = ship.Guid;
        FromPlatform = ship.PlatformId;
    }
}
