using System.Linq;
using Photon.Pun;
using Unity.Services.Vivox;

/// <summary>
/// The voice channel side of VivoxCore: whether the player is logged in to Vivox and has joined
/// the channel of the Photon room they are in.
/// </summary>
public partial class VivoxCore
{
    /// <summary>
    /// The channel joined last by SubscribeToChannel, or null.
    /// </summary>
    public string SubscribedChannel { get; private set; }

    public bool IsLoggedIn => VivoxService.Instance.IsLoggedIn;

    /// <summary>
    /// True while the channel joined by SubscribeToChannel is still one of the active channels.
    /// </summary>
    public bool IsSubbed => SubscribedChannel != null && VivoxService.Instance.ActiveChannels.Keys.Contains(SubscribedChannel);

    /// <summary>
    /// Joins the voice channel named after the current Photon room; nothing happens outside a room
    /// or before login.
    /// </summary>
    public async void SubscribeToChannel()
    {
        var room = PhotonNetwork.CurrentRoom;
        if (room == null || !IsLoggedIn)
            return;
        SubscribedChannel = room.Name;
        await VivoxService.Instance.JoinGroupChannelAsync(room.Name, ChatCapability.AudioOnly);
    }
}
