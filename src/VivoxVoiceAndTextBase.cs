using Unity.Services.Vivox;

/// <summary>
/// Voice and text chat as the platform code resets it: the running VivoxAdapter's text channel,
/// the Vivox login and the adapter itself.
/// </summary>
public class VivoxVoiceAndTextBase
{
    public static readonly VivoxVoiceAndTextBase Instance = new VivoxVoiceAndTextBase();

    private static VivoxAdapter Adapter => VoipBoostrap.Instance != null ? VoipBoostrap.Instance.adapter : null;

    /// <summary>
    /// Leaves the text channel, if one is joined.
    /// </summary>
    public void ClearChatChannel()
    {
        VivoxAdapter adapter = Adapter;
        if (adapter == null || adapter.textChannel == null)
        {
            return;
        }

        string channel = adapter.textChannel;
        VivoxService.Instance.LeaveChannelAsync(channel);
        adapter.RemoveChannel(channel);
    }

    public void VivoxLogout()
    {
        VivoxService.Instance.LogoutAsync();
    }

    /// <summary>
    /// Shuts the running adapter down; voice chat counts as not started until it is set up again.
    /// </summary>
    public void VivoxUninitialize()
    {
        VivoxAdapter adapter = Adapter;
        if (adapter == null)
        {
            return;
        }

        adapter.Dispose();
        VoipBoostrap.Instance.vivoxStarted = false;
    }
}
