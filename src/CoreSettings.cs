/// <summary>
/// Platform-level switches of the game.
/// </summary>
public static class CoreSettings
{
    /// <summary>
    /// Whether the platform lets the player communicate with others (voice and text).
    /// </summary>
    public static bool Communication = true;
}
