/// <summary>
/// The quick match the lobby sets up: its game mode name, privacy, crossplay and player limit.
/// </summary>
public static class QuickMatch
{
    public static string GameModeName = string.Empty;

    /// <summary>
    /// The game mode name without characters a room name may not hold.
    /// </summary>
    public static string GameModeNameClean => (GameModeName ?? string.Empty).Replace("\n", " ").Replace("\r", string.Empty).Trim();

    public static bool ShowConfiguration;

    public static int Privacy { get; private set; }

    public static int Crossplay { get; private set; }

    public static int PlayerLimit { get; private set; } = PhotonService.MaxPlayers;

    public static void Set(string gameModeName, int privacy, int crossplay)
    {
        GameModeName = gameModeName ?? string.Empty;
        Privacy = privacy;
        Crossplay = crossplay;
    }

    public static void SetPlayerLimit(int limit)
    {
        PlayerLimit = limit;
    }
}
