using System;
using SYSALIN.Client.PlayerData;
using SYSALIN.Profile;

/// <summary>
/// The local player's rank progress as the profile panels show it, read from the loaded profile:
/// the name, the rank reached and the experience towards the next one.
/// </summary>
public class FaunaProfileManager
{
    public static FaunaProfileManager _instance;
    public static FaunaProfileManager Instance => _instance ??= new FaunaProfileManager();

    /// <summary>
    /// The rank reached and the experience earned in all.
    /// </summary>
    public class RankProgressInfo
    {
        public int Level;
        public long TotalEarnings;
    }

    public IPlayerProfileData Profile => PlayerProfile.Instance != null ? PlayerProfile.PlayerData : null;

    /// <summary>
    /// The loaded profile's progress; null until the profile has loaded.
    /// </summary>
    public IPlayerProfileData PlayerProgressData => Profile;

    public string PlayerName => Profile?.Nickname ?? string.Empty;

    public RankProgressInfo RankProgress => new RankProgressInfo
    {
        Level = Profile?.Level ?? 0,
        TotalEarnings = Profile?.Xp ?? 0,
    };

    /// <summary>
    /// The experience earned within the current rank, the experience the rank takes, the bar fill
    /// in percent, and the rank.
    /// </summary>
    public Tuple<int, int, int, int> CalculateExpToNextLevel()
    {
        long xp = Profile?.Xp ?? 0;
        int level = ExperienceFunctions.ExperienceToLevel(xp);
        long levelStart = ExperienceFunctions.LevelToExperience(level);
        long levelEnd = ExperienceFunctions.LevelToExperience(level + 1);
        int earned = (int)Math.Max(0, xp - levelStart);
        int needed = (int)Math.Max(1, levelEnd - levelStart);
        int fill = (int)Math.Min(100, earned * 100L / needed);
        return Tuple.Create(earned, needed, fill, level);
    }
}
