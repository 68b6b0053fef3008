/// <summary>
/// Settings the game keeps while it runs.
/// </summary>
public static class IngameSettingsManager
{
    /// <summary>
    /// Nicknames the platform gives players, as text.
    /// </summary>
    public static readonly ArchetypeValue<string> PlatformSpecificNicknames = new ArchetypeValue<string> { Value = string.Empty };
}
