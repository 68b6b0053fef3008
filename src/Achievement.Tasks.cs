using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using SYSALIN.Profile;

/// <summary>
/// An achievement as the task list reads it: its progress against what it requires, whether it is
/// hidden, whether its reward was claimed, and what the reward is.
/// </summary>
public partial class Achievement
{
    public bool rewardClaimed => PlayerProfile.instance?.Achievements?.IsClaimed(assetGUID) ?? false;

    /// <summary>
    /// Hidden and secret achievements are not shown until they are done.
    /// </summary>
    public bool hiddenAchievement => Visibility != AchievementVisibility.Visible;

    /// <summary>
    /// The progress read from the achievement's metric; 0 when none can be read.
    /// </summary>
    public int GetProgress()
    {
        int progress = GetCurrentProgress();
        return progress < 0 ? 0 : progress;
    }

    public int GetRequirement() => RequiredForCompletion;

    public List<IPresentableResourceAsset> GetRewardPresentables() =>
        UnlockableItem != null
            ? UnlockableItem.Where(item => item != null).Cast<IPresentableResourceAsset>().ToList()
            : new List<IPresentableResourceAsset>();
}
