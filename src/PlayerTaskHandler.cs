using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using SYSALIN.Profile;

/// <summary>
/// The local player's achievements as tasks: their progress, and whether each is complete and
/// claimed on the loaded profile. There is none until a profile with achievements is loaded.
/// </summary>
public class PlayerTaskHandler
{
    public static PlayerTaskHandler _singleton;

    public static PlayerTaskHandler Singleton =>
        PlayerProfile.instance?.Achievements != null ? _singleton ??= new PlayerTaskHandler() : null;

    /// <summary>
    /// One achievement in the list, with its place in the container.
    /// </summary>
    public class AchievementTask
    {
        public Achievement achievement;
        public int index;
    }

    public IPlayerAchievements Achievements => PlayerProfile.instance?.Achievements;

    public List<AchievementDef> Defs =>
        AchievementContainer.Instance != null && AchievementContainer.Instance.Assets != null
            ? AchievementContainer.Instance.Assets
            : new List<AchievementDef>();

    public IEnumerable<Achievement> GetAchievements() => Defs.Where(def => def?.Asset != null).Select(def => def.Asset);

    public AchievementTask GetAchievement(AchievementDef def) => new AchievementTask
    {
        achievement = def?.Asset,
        index = Defs.IndexOf(def),
    };

    public int GetAchievementProgress(AchievementDef def) => def?.Asset != null ? def.Asset.GetProgress() : 0;

    public bool IsAchievementComplete(AchievementDef def) => def != null && Achievements != null && Achievements.IsCompleted(def.Guid);

    public bool IsAchievementRewardClaimed(AchievementDef def) => def != null && Achievements != null && Achievements.IsClaimed(def.Guid);
}
