using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Profile;

/// <summary>
/// What the local player may craft: the craftables the profile has unlocked, and those unlocked
/// for this session only.
/// </summary>
public static class UnlockedDataUtils
{
    /// <summary>
    /// Craftables unlocked during this session, in the order they were unlocked.
    /// </summary>
    public static readonly List<GUIDUnion> sessionCraftables = new List<GUIDUnion>();

    /// <summary>
    /// Every craftable unlocked so far, the profile's and the session's.
    /// </summary>
    public static List<GUIDUnion> crafts = new List<GUIDUnion>();

    public static List<GUIDUnion> SessionCraftables() => sessionCraftables;

    /// <summary>
    /// The loaded craftables that the profile has unlocked or the session added.
    /// </summary>
    public static IEnumerable<ICraftableResourceAsset> GetCraftables()
    {
        CraftingDataContainer container = CraftingDataContainer.Instance;
        if (container == null)
        {
            yield break;
        }

        ICategorisedCollection unlocks = PlayerProfile.instance?.UnlockedItems;
        foreach (CraftableItemDef def in container.Assets)
        {
            if (def == null)
            {
                continue;
            }

            if (sessionCraftables.Contains(def.GUID) || (unlocks != null && unlocks.IsUnlocked(def.GUID)))
            {
                yield return def;
            }
        }
    }
}
