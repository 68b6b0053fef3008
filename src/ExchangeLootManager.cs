using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using SYSALIN.Profile;

/// <summary>
/// The loot exchange recipes on offer, from the exchange table, and the trades the player asks for.
/// </summary>
public class ExchangeLootManager
{
    public static ExchangeLootManager _instance;
    public static ExchangeLootManager Instance => _instance ??= new ExchangeLootManager();

    public List<LootExchangeInfo> _recipes;

    /// <summary>
    /// The recipes, in table order; new ones are added at the end.
    /// </summary>
    public List<LootExchangeInfo> Recipes => _recipes ??= new List<LootExchangeInfo>(LootExchangeInfoTable.Current.Items ?? new List<LootExchangeInfo>());

    /// <summary>
    /// Asks for the trade of the recipe taking the required item for the given amount of the
    /// rewarded one; it is done on the player's profile when they hold enough. Returns whether the
    /// trade was done.
    /// </summary>
    public bool RpcRequestExchange(RewardPoolRef requiredItem, RewardPoolRef rewardedItem, int rewardedAmount)
    {
        var recipe = Recipes.FirstOrDefault(r =>
            r.RequiredItem?.GUID == requiredItem?.GUID
            && r.RewardedItem?.GUID == rewardedItem?.GUID
            && r.RewardedQuantity == rewardedAmount);
        if (recipe == null || PlayerProfile.Instance == null || PlayerProfile.RewardItems == null)
            return false;
        return PlayerProfile.RewardItems.DoExchange(recipe);
    }
}
