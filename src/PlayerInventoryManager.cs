using ResourceAssets;
using SYSALIN.Profile;

/// <summary>
/// How many of an item the local player holds, read from their profile's reward items.
/// </summary>
public static class PlayerInventoryManager
{
    /// <summary>
    /// The amount of the referenced item in the player's profile; 0 without a profile.
    /// </summary>
    public static int CalculatePlayerItemCount(RewardPoolRef item)
    {
        if (item == null || PlayerProfile.Instance == null || PlayerProfile.RewardItems == null)
            return 0;
        return PlayerProfile.RewardItems.GetAmountOf(item.GUID);
    }
}
