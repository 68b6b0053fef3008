using System.Collections.Generic;
using System.Linq;
using ResourceAssets;

/// <summary>
/// What the rank panel shows: the player's current rank with its name, and the items each rank
/// unlocks.
/// </summary>
public static class PlayerRankPanelExtensions
{
    /// <summary>
    /// The player's current rank, named "Rank {level}".
    /// </summary>
    public static FaunaRank GetLocalizedRank(this PlayerRankPanel panel)
    {
        int level = FaunaProfileManager.Instance.RankProgress.Level;
        var description = new DefaultableLocalizedString();
        description.SetRaw($"Rank {level}");
        return new FaunaRank(level, description);
    }

    /// <summary>
    /// The ids of the items whose unlock needs exactly this rank.
    /// </summary>
    public static List<string> GetUnlocks(this PlayerRankPanel panel, int rank)
    {
        var container = UnlockContainer.Instance;
        if (container == null || container.Assets == null)
            return new List<string>();
        return container.Assets
            .Where(def => def != null && def.UnlockOptions != null && def.UnlockOptions.RankRequirement == rank)
            .Select(def => def.GUID.ToString())
            .ToList();
    }
}
