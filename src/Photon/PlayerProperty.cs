/// <summary>
/// Keys of the Photon player custom properties the game sets.
/// </summary>
public static class PlayerProperty
{
    public const string userID = "userID";
    public const string playerUserIDUsedToJoinGame = "playerUserIDUsedToJoinGame";
    public const string inGame = "inGame";
    public const string connectionLevel = "connectionLevel";
    public const string isReadyInLobby = "isReadyInLobby";
    public const string faction = "faction";
    public const string rank = "rank";
    public const string gameStatus = "gameStatus";
    public const string lastGamePlayed = "lastGamePlayed";
    public const string lastServerIDUsedToJoinGame = "lastServerIDUsedToJoinGame";
    public const string appVersion = "appVersion";
    public const string numPlayers = "numPlayers";

    /// <summary>
    /// The platform prefix of the last-game presence value.
    /// </summary>
    public const string steam = "steam";
}
