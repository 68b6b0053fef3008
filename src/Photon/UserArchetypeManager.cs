/// <summary>
/// Values that describe the local user across the game's services.
/// </summary>
public static class UserArchetypeManager
{
    /// <summary>
    /// The local user's platform user ID, as text.
    /// </summary>
    public static readonly ArchetypeValue<string> LocalPlatformUserID = new ArchetypeValue<string> { Value = string.Empty };
}
