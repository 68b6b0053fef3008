using SYSALIN.Profile;

public partial class Achievement
{
    /// <summary>
    /// Completes the achievement on the loaded profile once its progress reaches
    /// RequiredForCompletion; false while it has not, or when no profile is loaded.
    /// </summary>
    public bool TryUnlock()
    {
        IPlayerAchievements achievements = PlayerProfile.instance?.Achievements;
        if (achievements == null || GetCurrentProgress() < RequiredForCompletion)
        {
            return false;
        }

        achievements.SetAchievementComplete(assetGUID);
        return true;
    }
}
