using ExitGames.Client.Photon;

/// <summary>
/// The lobby's shared options: the player and room property keys, and whether the lobby takes its
/// mutators from the hub.
/// </summary>
public static class GameOptions
{
    public const string LOBBY_PROP_WHO_BLOCKED = "lobbyWhoBlocked";
    public const string LOBBY_PROP_IS_SPEAKING = "lobbyIsSpeaking";
    public const string LOBBY_PROP_WHO_MUTED = "lobbyWhoMuted";
    public const string ROOM_PROP_REFRESH_MUTATORS_FROM_HUB = "refreshMutatorsFromHub";

    /// <summary>
    /// Whether the lobby's mutator list follows the hub's while the lobby is open.
    /// </summary>
    public static bool CanRefreshMutatorsFromHub;

    public static Hashtable RefreshMutatorsFromHubProps() => new Hashtable { { ROOM_PROP_REFRESH_MUTATORS_FROM_HUB, true } };

    public static Hashtable NoRefreshMutatorsFromHubProps() => new Hashtable { { ROOM_PROP_REFRESH_MUTATORS_FROM_HUB, false } };
}
