/// <summary>
/// What mods may read about the local player.
/// </summary>
public static class ModData
{
    public static string PlayerPlatformUserID { get; private set; } = string.Empty;

    public static void SetPlayerPlatformUserID(string userID)
    {
        PlayerPlatformUserID = userID ?? string.Empty;
    }
}
