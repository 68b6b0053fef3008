/// <summary>
/// The platform's session (lobby) the player joined the game through.
/// </summary>
public static class PlatformSession
{
    /// <summary>
    /// Empty when the game was not joined through a platform session.
    /// </summary>
    public static string PlatformSessionID = string.Empty;
}
