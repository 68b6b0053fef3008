using SYSALIN.Profile;

namespace ResourceAssets
{
    public partial class AchievementDef
    {
        /// <summary>
        /// Hidden and secret achievements are not listed until they are done.
        /// </summary>
        public bool HiddenAchievement => resource != null && resource.Visibility != Achievement.AchievementVisibility.Visible;

        /// <summary>
        /// Claims the achievement's reward on the loaded profile and saves it; nothing happens
        /// without a profile or when it was claimed already.
        /// </summary>
        public void GenAndRewardResource()
        {
            IPlayerAchievements achievements = PlayerProfile.instance?.Achievements;
            if (achievements == null || achievements.IsClaimed(Guid))
                return;
            if (achievements.Claim(Guid))
                achievements.Save();
        }
    }
}
