/// <summary>
/// The containers the lobby picks its items from; the dance container orders its emotes by when the player unlocked them.
/// </summary>
public class LobbyResourceContainers
{
    private static LobbyResourceContainers _instance;

    public static LobbyResourceContainers Instance
    {
        get => _instance ??= new LobbyResourceContainers();
        set => _instance = value;
    }

    /// <summary>
    /// The emote container that holds the lobby's dances.
    /// </summary>
    public EmoteContainer DanceContainer;
}
