/// <summary>
/// The friends group the local player is connected to, if any.
/// </summary>
public class FriendChannel
{
    public static FriendChannel instance = new FriendChannel();

    public FriendGroup Group;

    /// <summary>
    /// Hands out the connected group; false when not connected to a friends group.
    /// </summary>
    public bool GetGroup(out FriendGroup group)
    {
        group = Group;
        return group != null;
    }
}

/// <summary>
/// A friends group the player can connect to, shown by its display name.
/// </summary>
public class FriendGroup
{
    public string DisplayName;
}
