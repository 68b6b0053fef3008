using System.Linq;
using Client.Player.Interactions;
using SYSALIN.Ship.Object;

/// <summary>
/// RewardPool's rarities worked out from its drop chances and rewards, and its context entry.
/// </summary>
public partial class RewardPool
{
    /// <summary>
    /// The rarity the drop chances give on average: the mean of the rarities weighted by their
    /// chances, rounded to the nearest; None when there are no chances.
    /// </summary>
    public RarityType AverageRarity
    {
        get
        {
            if (rarityDropChancesList == null) return RarityType.None;
            float totalWeight = rarityDropChancesList.Sum(r => r.DropChance);
            if (totalWeight <= 0f) return RarityType.None;
            float mean = rarityDropChancesList.Sum(r => (float)r.Rarity * r.DropChance) / totalWeight;
            return (RarityType)(byte)System.Math.Round(mean);
        }
    }

    /// <summary>
    /// The highest rarity among the pool's rewards; None for an empty pool.
    /// </summary>
    public RarityType GetMaxRewardRarity()
    {
        return Rewards == null || Rewards.Count == 0 ? RarityType.None : Rewards.Max(r => r.Rarity);
    }

    /// <summary>
    /// The pool shown as a context entry headed with its name, for the pool's id.
    /// </summary>
    public ContextInfo CreateContextInfo()
    {
        var info = ContextInfo.Create(name, string.Empty);
        info.Target = RewardPoolIdentifier.GetGUID();
        return info;
    }
}
