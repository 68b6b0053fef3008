using PlayFab.ClientModels;

public partial class RoomPlayer
{
    public string Nickname;
    public bool IsDev;
    public Photon.Realtime.Player Player;
    public bool Ready;

    /// <summary>
    /// The player's message of the day, as shown in the room's list.
    /// </summary>
    public string MOTD;
    public GUIDUnion EmblemGUID;

    /// <summary>
    /// Takes the player's public PlayFab profile: its display name becomes the shown name.
    /// </summary>
    public void AssignFromDataPlayFab(PlayerProfileModel data)
    {
        if (data == null)
            return;
        if (!string.IsNullOrEmpty(data.DisplayName))
            Name = data.DisplayName;
    }
}
