/// <summary>
/// Keys of the Photon room custom properties the game sets.
/// </summary>
public static class RoomVariable
{
    public const string inHub = "inHub";
    public const string ServerName = "ServerName";
    public const string AverageRank = "AverageRank";
    public const string SystemID = "SystemID";
    public const string QuestType = "QuestType";
    public const string Ship = "Ship";
    public const string IsPrivate = "IsPrivate";
    public const string PlayerLimit = "PlayerLimit";

    /// <summary>
    /// Clients whose version number is at or below this value treat the room as closed.
    /// </summary>
    public const string ClosedRoomID = "ClosedRoomID";
}
