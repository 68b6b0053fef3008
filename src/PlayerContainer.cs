/// <summary>
/// The id under which the local player's own unlock record is kept; it is never an item's id.
/// </summary>
public static class PlayerContainer
{
    public static readonly GUIDUnion GUID = GUIDUnion.Parse("PLAYER-CONTAINER");
}
