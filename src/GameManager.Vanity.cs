using UI.PersonalLoadout;

public partial class GameManager
{
    /// <summary>
    /// The game's voice sessions.
    /// </summary>
    public static VivoxSessionRegistry VivoxSessions { get; } = new VivoxSessionRegistry();

    /// <summary>
    /// The vanity items the player chose in private mode.
    /// </summary>
    public static VanitySelection VanityData { get; } = new VanitySelection();
}
