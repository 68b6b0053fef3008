/// <summary>
/// Developer switches for the main menu; all off in a normal run.
/// </summary>
public static class FlagMenu
{
    /// <summary>
    /// Skips the intro cinematic and goes straight to the lobby view.
    /// </summary>
    public static bool DevMainMenuSkipTimeline;

    /// <summary>
    /// Opens the changelog after the intro even when the player has seen this version.
    /// </summary>
    public static bool DevShowAllChanges;
}
