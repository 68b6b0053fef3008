using System.Linq;
using Photon.Pun;

/// <summary>
/// The local player as voice chat knows them: their cloud ID (published in their Photon player
/// properties) and the audio channel of the room they are in.
/// </summary>
public static class ThisPlayer
{
    public const string AudioChannelPrefix = "room.";

    /// <summary>
    /// The local player's cloud ID; null until it is published.
    /// </summary>
    public static string cloudID => CloudIdOf(PhotonNetwork.LocalPlayer);

    /// <summary>
    /// The voice channel of the room the local player is in; null outside a room.
    /// </summary>
    public static string AudioChannel => PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom != null
        ? AudioChannelPrefix + PhotonNetwork.CurrentRoom.Name
        : null;

    /// <summary>
    /// The local player, or null while they have no cloud ID.
    /// </summary>
    public static VoicePlayer TryGetPlayer()
    {
        return PhotonNetwork.LocalPlayer != null && cloudID != null ? new VoicePlayer(PhotonNetwork.LocalPlayer) : null;
    }

    /// <summary>
    /// The player in the room who published this cloud ID; null when none did.
    /// </summary>
    public static VoicePlayer GetForCloudID(string id)
    {
        if (id == null || PhotonNetwork.PlayerList == null)
            return null;

        Photon.Realtime.Player player = PhotonNetwork.PlayerList.FirstOrDefault(p => CloudIdOf(p) == id);
        return player != null ? new VoicePlayer(player) : null;
    }

    public static string CloudIdOf(Photon.Realtime.Player player)
    {
        return player != null && player.CustomProperties != null
            && player.CustomProperties.TryGetValue(CloneStarConstants.UNITY_CLOUD_ID, out object value)
            ? value as string
            : null;
    }
}

/// <summary>
/// A player in the room as voice chat sees them.
/// </summary>
public class VoicePlayer
{
    public readonly Photon.Realtime.Player PhotonPlayer;

    public VoicePlayer(Photon.Realtime.Player photonPlayer)
    {
        PhotonPlayer = photonPlayer;
    }

    public string cloudID => ThisPlayer.CloudIdOf(PhotonPlayer);

    /// <summary>
    /// Everyone in a room talks in the room's channel.
    /// </summary>
    public string AudioChannel => ThisPlayer.AudioChannel;
}
