using System;
using SYSALIN.Profile;

public partial struct XPSource
{
    public string description;

    public string name
    {
        get => Source;
        set => Source = value;
    }

    public long exp
    {
        get => XP;
        set => XP = value;
    }
}

/// <summary>
/// Values shared by the players of a session.
/// </summary>
public static class MultiplayerConstants
{
    /// <summary>
    /// The local player's favor level; 0 without a profile.
    /// </summary>
    public static int GetFavorLevelFromTribePoints()
    {
        return PlayerProfile.Instance != null ? PlayerProfile.PlayerData.FavorRank : 0;
    }
}

/// <summary>
/// Localization paths: a path whose last part is a GUID names that localization entry.
/// </summary>
public static class LocalizationPathExtensions
{
    public static (bool, string) RetrieveLocalizationGuidFromPath(this string path)
    {
        if (string.IsNullOrEmpty(path))
            return (false, null);
        string last = path.Substring(path.LastIndexOf('/') + 1);
        return Guid.TryParse(last, out Guid guid) ? (true, guid.ToString("N")) : (false, null);
    }
}
