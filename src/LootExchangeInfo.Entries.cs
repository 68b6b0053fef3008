using System.Collections.Generic;
using ResourceAssets;

/// <summary>
/// LootExchangeInfo read as lists of entries: what the trade takes and what it gives.
/// </summary>
public partial class LootExchangeInfo
{
    /// <summary>
    /// An amount of one pool's items.
    /// </summary>
    public class Entry
    {
        public GUIDUnion ItemGuid;
        public int Amount;
    }

    /// <summary>
    /// What the trade takes: RequiredQuantity of RequiredItem.
    /// </summary>
    public IEnumerable<Entry> Inputs
    {
        get
        {
            if (RequiredItem != null)
            {
                yield return new Entry { ItemGuid = RequiredItem.GUID, Amount = RequiredQuantity };
            }
        }
    }

    /// <summary>
    /// What the trade gives: RewardedQuantity of RewardedItem.
    /// </summary>
    public IEnumerable<Entry> Rewards
    {
        get
        {
            if (RewardedItem != null)
            {
                yield return new Entry { ItemGuid = RewardedItem.GUID, Amount = RewardedQuantity };
            }
        }
    }
}
