using System;

/// <summary>
/// The voice channel the local player talks in: joining a friends group switches to it, and only
/// the users its filter accepts are heard.
/// </summary>
public class VivoxChannelManager
{
    public static VivoxChannelManager instance = new VivoxChannelManager();

    public FriendGroup ActiveGroup;
    public Func<string, bool> UserFilter;

    public event Action<FriendGroup> ChannelSwitched;

    public void JoinAndSwitch(FriendGroup group, Func<string, bool> userFilter)
    {
        ActiveGroup = group;
        UserFilter = userFilter;
        ChannelSwitched?.Invoke(group);
    }

    /// <summary>
    /// Whether a user is heard in the active channel: everyone when no filter is set.
    /// </summary>
    public bool IsUserHeard(string userId)
    {
        return UserFilter == null || UserFilter(userId);
    }
}
