/// <summary>
/// The room property keys that the hub reads from the Photon room.
/// </summary>
public static class PhotonManager
{
    /// <summary>
    /// Room property holding the room's player list; a change of it refreshes the privacy display.
    /// </summary>
    public const string PLAYER_LIST_ROOM_HASH_KEY = "PlayerList";
}
