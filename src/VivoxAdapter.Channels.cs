using System.Threading.Tasks;

public partial class VivoxAdapter
{
    /// <summary>
    /// How long voices stay muted after a channel is joined, so joining is not heard as a burst.
    /// </summary>
    public const int JoinUnmuteDelayMs = 1000;

    /// <summary>
    /// Whether the player is recorded as blocked (muted by block).
    /// </summary>
    public Task<bool> IsPlayerBlocked(string playerID)
    {
        return Task.FromResult(_playerBlockStates.TryGetValue(playerID, out bool blocked) && blocked);
    }

    public Task JoinChannelUnmuteDelay()
    {
        vivoxPhoton.MuteAll();
        return vivoxPhoton.UnmuteAfter(JoinUnmuteDelayMs);
    }

    /// <summary>
    /// Forgets a channel that was left.
    /// </summary>
    public void RemoveChannel(string channel)
    {
        if (channel == null)
            return;

        channelUsers.Remove(channel);
        if (joinedAudioChannel == channel)
            joinedAudioChannel = null;
        if (textChannel == channel)
            textChannel = null;
    }
}
