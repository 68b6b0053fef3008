/// <summary>
/// GameEvents' key for a game terminal's presence status (in use or not).
/// </summary>
public static partial class GameEvents
{
    public const string GameTerminalUsedPresenceStatus = nameof(GameTerminalUsedPresenceStatus);
}
