/// <summary>
/// Turns a ship item into the request that adds it to the player's inventory.
/// </summary>
public static class ConvertShipToAddRequest
{
    public static AddShipRequest Create(ShipItem item)
    {
        return new AddShipRequest
        {
            ShipGuid = item.Guid,
            FromPlatform = item.FromPlatform,
            ItemInstanceId = item.Guid.ToString(),
        };
    }
}

/// <summary>
/// A request to add a ship to the player's inventory.
/// </summary>
public class AddShipRequest
{
    public GUIDUnion ShipGuid;
    public PlatformFlags FromPlatform;
    public string ItemInstanceId;
}
