using System.Globalization;

public partial class RewardExpBar
{
    /// <summary>
    /// Adds the XP to the rank reward total the label shows.
    /// </summary>
    public void addToRankRewards(ulong xp)
    {
        if (rankRewards == null)
            return;

        ulong total = (ulong)System.Math.Max(0, rankRewards.GetTotalValue()) + xp;
        rankRewards.text = total.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The lowest rank (or, for favor, favor level) among the shown rewards; -1 when none is shown.
    /// </summary>
    public int LowestShownRank(bool favor)
    {
        int lowest = -1;
        if (shownRewards == null)
            return lowest;

        foreach (var shown in shownRewards.Values)
        {
            if (shown?.RewardModel == null)
                continue;

            ulong property = (ulong)shown.RewardModel.Costs.UnlockCost.Property;
            bool isFavor = property >= RankManager.FAVOR_REQUIREMENT_START;
            if (isFavor != favor)
                continue;

            int rank = (int)(isFavor ? property - RankManager.FAVOR_REQUIREMENT_START : property);
            if (lowest < 0 || rank < lowest)
                lowest = rank;
        }

        return lowest;
    }
}
