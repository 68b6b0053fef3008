/// <summary>
/// Text by localization key. No string tables are loaded here, so a key hands back itself, as
/// the localization tables do.
/// </summary>
public static class LocalizationManager
{
    public static string GetText(string key)
    {
        return key ?? string.Empty;
    }
}
