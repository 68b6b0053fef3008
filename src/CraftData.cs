/*
 * Builds and keeps the crafting shop's item lists. FillShop and UpdateUnlocked each clear allItems
 * and every category list, collect unlocked craftables into allItems, then call SetupCategories,
 * which buckets items by sub-category, sorts each bucket and stamps each item's Category. FillShop
 * then prunes the buckets with RemoveUnused. Later unlocks go through AddCraftableAsPrintable,
 * which inserts one item after a given index, and RemoveObsoleteItemsByNewCraftable, which drops
 * the entries a new unlock replaces. The two full rebuilds end by raising OnShopUpdated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UI.LoadoutTerminal;
using UI.Core;
using ResourceAssets;
using Sirenix.Serialization;
using UnityEngine;


public class CraftData
{
    /// <summary>
    /// Raised only at the end of FillShop and UpdateUnlocked, once the category lists are rebuilt.
    /// </summary>
    public System.Action OnShopUpdated;
    
    /// <summary>
    /// Unlocked craftables by id. UpdateUnlocked shows only items found here, and
    /// AddCraftableAsPrintable replaces the entry for a new unlock. It is not created in this
    /// class, so it must be assigned before UpdateUnlocked, AddCraftableAsPrintable or TryAddItem
    /// run.
    /// </summary>
    public Dictionary<GUIDUnion, PurchasableItem> Craftables;
    /// <summary>
    /// Flat list of shown items before pruning. RemoveUnused and RemoveObsoleteItemsByNewCraftable
    /// remove entries from the category lists only, so an item can remain here after it leaves its
    /// category.
    /// </summary>
    public readonly List<PurchasableItem> allItems = new();
    [NonSerialized]
    public List<GUIDUnion> SessionUnlockedItems = new();
        
    /// <summary>
    /// One list per sub-category, created up front so SetupCategories and the removal methods can
    /// index these keys directly. An item whose sub-category is not a key here makes the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    public readonly Dictionary<PurchasableItemSubCategory, List<PurchasableItem>> categorisedShop = new()
    {
        { PurchasableItemSubCategory.Data,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Components,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Shell,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Armour,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.WeaponComponents,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.SpacecraftComponents,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Firearms,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.ToolGadgets,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Nanotools,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Gel,new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Currency, new List<PurchasableItem>() },
        { PurchasableItemSubCategory.Cosmetic, new List<PurchasableItem>() }
    };

    /// <summary>
    /// UpdateUnlocked clears its b collection and its cache before rebuilding.
    /// </summary>
    public CraftableDataList craftableDataList;

    /// <summary>
    /// The crafting rules of the craftable with this id; the default rules when the crafting
    /// container is not loaded or does not list it.
    /// </summary>
    public CraftingRules GetCraftRules(GUIDUnion guid)
    {
        CraftingDataContainer container = CraftingDataContainer.Instance;
        CraftableItemDef def = container != null ? container.Get(guid) : null;
        return def != null ? def.CraftingRules : default;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FillShop()
    {
        // The flat list and every bucket are emptied first, so a repeated call rebuilds the lists
        // instead of appending to them.
        allItems.Clear();

        foreach (var col in categorisedShop)
        {
            col.Value.Clear();
        }

        // Keyed by ItemID, so listItems.Add throws ArgumentException if two craftables resolve to
        // the same id.
        var listItems = new Dictionary<GUIDUnion, PurchasableItem>();

        ShopUIContentLoader.CachedAllItems = default;
        ShopUIContentLoader._CachedDataList = null;

        foreach (var craftable in UnlockedDataUtils.GetCraftables())
        {
            // Skipped: craftables with a default GUID, boss items, and ids that have no
            // purchasable entry.
            if(craftable.GUID == default)
            {
                continue;
            }

            if(ResourceManager.Instance.IsItemBossItem(craftable.GUID))
            {
                continue;
            }
            
            if (!ResourceManager.Instance.PurchasableItems.TryGetValue(craftable.GUID, out var item))
            {
                continue;
            }
            
            // Attaches the craftable definition to the purchasable item and unlocks it for the
            // local player before the item is listed.
            item.itemDef = craftable;
            item.UnlockLocalPlayer();

            listItems.Add(item.ItemID, item);
        }

        // allItems follows the dictionary's enumeration order. SetupCategories sorts each bucket
        // afterwards.
        allItems.AddRange(listItems.Values);
        SetupCategories();
        // Runs on the filled lists so unwanted entries are dropped from the shop.
        RemoveUnused();
        OnShopUpdated?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveUnused()
    {
        // Each predicate returns true for items to drop from that sub-category. AI items are
        // dropped from every sub-category listed. Weapon components must be a barrel, bullet,
        // firing module or reticle. Firearms must be a weapon, nanotools an ability, and tool
        // gadgets Utility. Trade items leave Firearms, Gel and Shell. Data, Components, Armour and
        // SpacecraftComponents are not pruned.
        Remove(PurchasableItemSubCategory.WeaponComponents, d => d.SO.itemDefinition is not (ScriptableBarrel or ScriptableBullet or ScriptableFiringModule or ScriptableReticle) || d.AI);
        Remove(PurchasableItemSubCategory.Firearms,         d => d.SO.itemDefinition is not ScriptableWeapon || d.AI || d.FreeOrFor == FreeOrFor.Trade);
        Remove(PurchasableItemSubCategory.Cosmetic, d => d.AI);
        Remove(PurchasableItemSubCategory.ToolGadgets,      d => d.AI || d.Supplementary != ItemCategorySupplementary.Utility);
        Remove(PurchasableItemSubCategory.Nanotools,        d => d.AI || d.SO.itemDefinition is not ScriptableAbility);
        Remove(PurchasableItemSubCategory.Gel,              d => d.AI || d.FreeOrFor == FreeOrFor.Trade);
        Remove(PurchasableItemSubCategory.Currency,         d => d.AI);
        Remove(PurchasableItemSubCategory.Shell,            d => d.AI || d.FreeOrFor == FreeOrFor.Trade);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Remove(PurchasableItemSubCategory category, Func<PurchasableItem, bool> CheckRemove)
    {
        // Each pass removes the first matching item and then rescans, because removing during the
        // foreach would break its enumerator. The loop ends when a full pass finds no match. For
        // example, 3 matching items take 4 passes.
        while (true)
        {
            PurchasableItem removedItem = default;
            int i = 0;
            foreach (var item in categorisedShop[category])
            {
                if (CheckRemove(item))
                {
                    removedItem = item;
                    break;
                }
                i++;
            }

            if (removedItem == default)
            {
                break;
            }
            else
            {
                categorisedShop[category].Remove(removedItem);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int Sort(PurchasableItem a, PurchasableItem b)
    {
        // The branch is chosen by a's exact runtime type. In the module and component branches, b
        // is cast to a's type, so a b of any other type throws InvalidCastException.
        if (a.ScriptableObject.GetType() == typeof(ScriptableModule))
        {
            var aa = (ScriptableModule)a.ScriptableObject;
            var bb = (ScriptableModule)b.ScriptableObject;

            // Modules order by MinimumInstallPoints, ascending.
            return aa.    MinimumInstallPoints.CompareTo(bb.MinimumInstallPoints);
        }
        else if (a.ScriptableObject.GetType() == typeof(ScriptableComponent))
        {
            var aa = (ScriptableComponent)a.ScriptableObject;
            var bb = (ScriptableComponent)b.ScriptableObject;

                   // If a is an integrated engine or jet pack, it sorts after b, even when b is
                   // one too. Otherwise, b being one puts a first. Any other pair compares by
                   // ComponentType.
                   if (aa.ComponentType == ComponentType.IntegratedEngine || aa.ComponentType == ComponentType.IntegratedJetPack)
                return  1;
            else if (bb.ComponentType == ComponentType.IntegratedEngine || bb.ComponentType == ComponentType.IntegratedJetPack)
                return -1;
            else
                return  aa.ComponentType.CompareTo(bb.ComponentType);
        }
        else if(a.ScriptableObject.GetType() == typeof(ScriptableResource) && b.ScriptableObject.GetType() == typeof(ScriptableResource))
        {
            var aa = (ScriptableResource)a.ScriptableObject;
            var bb = (ScriptableResource)b.ScriptableObject;

            // Two resources order by CostPerUnit, ascending; a cost of 5 comes before a cost of
            // 12.
            return aa.CostPerUnit.CompareTo(bb.CostPerUnit);
        }
        else if (a.ScriptableObject.GetType() == typeof(ScriptableResource))
        {
            // Only a is a resource here, because the both-resources case was handled above, so
            // resources come before other types.
            return -1;
        }
        else if (b.ScriptableObject.GetType() == typeof(ScriptableResource))
        {
            return  1;
        }
        else
            return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupCategories()
    {
        // Appends without clearing, so callers must empty the buckets first, as FillShop and
        // UpdateUnlocked do.
        foreach (var item in allItems)
        {
            categorisedShop[item.ItemSubCategory].Add(item);
        }

        foreach (var kvp in categorisedShop)
        {
            // List.Sort is not stable, so items that Sort treats as equal (return 0) can change
            // order between rebuilds.
            kvp.Value.Sort(Sort);
        }

        foreach (var kvp in categorisedShop)
        {
            foreach (var item in kvp.Value)
            {
                // Each item's Category becomes the key of the bucket it ended up in.
                item.Category = kvp.Key;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<PurchasableItem> GetCollection(PurchasableItemSubCategory b)
    {
        // Returns null for a sub-category with no list, because TryGetValue leaves the out value
        // at its default.
        categorisedShop.TryGetValue(b, out var collection);
        return collection;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateUnlocked()
    {
        // Rebuilds from ResourceManager's craftables, filtered by Craftables, where FillShop
        // starts from UnlockedDataUtils. Unlike FillShop, it does not run RemoveUnused and does
        // not reset _CachedDataList.
        craftableDataList.b.Clear();
        craftableDataList.ClearCache();
        craftableDataList.ValidateAutoEnterBackpack();
        ShopUIContentLoader.CachedAllItems = default;
        allItems.Clear();

        foreach (var c in categorisedShop)
        {
            c.Value.Clear();
        }

        foreach (var craftable in ResourceManager.Instance.Craftables.Values)
        {
            if (!Craftables.TryGetValue(craftable.GUID, out var item))
            {
                continue;
            }

            item.itemDef = craftable; 
            item.UnlockLocalPlayer();
            // Unlike FillShop's dictionary, nothing here rejects two entries with the same id.
            allItems.Add(item);
        }

        SetupCategories();
        OnShopUpdated?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int RemoveObsoleteItemsByNewCraftable(ResourceAssets.ICraftableResourceAsset newUnlock)
    {
        // Repeats single removals from the unlock's sub-category list until no entry matches, and
        // returns the count. An entry matches if it has the new id or is the item that the
        // unlock's task campaign data upgrades. For example, a list holding each of those once
        // returns 2.
        var guid = newUnlock.GUID;

        var removedCount = 0;

        while (true)
        {
            PurchasableItem removedItem = default;
            var i = 0;
            foreach (var item in categorisedShop[newUnlock.SubCategory])
            {
                // Fetched for each item. A null result leaves only the id match.
                var taskCD = newUnlock.GetTaskCampaignData();
                i++;

                if (item.ItemID == guid || taskCD != null && taskCD.GUIDItemToUpgrade == item.ItemID)
                {
                    removedItem = item;
                    break;
                }
            }

            if (removedItem == default)
            {
                break;
            }
            else
            {
                categorisedShop[newUnlock.SubCategory].Remove(removedItem);
                removedCount++;
            }
        }

        return removedCount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PurchasableItem AddCraftableAsPrintable(ResourceAssets.ICraftableResourceAsset craftableItemDef, int indexOfPreviousItem, out bool wasAlreadyUnlocked)
    {
        var guid = craftableItemDef.GUID;
        // The indexer throws KeyNotFoundException if the guid has no purchasable entry.
        var item = ResourceManager.Instance.PurchasableItems[guid];

        // The copy is taken before UnlockLocalPlayer runs, so the returned value holds the item's
        // state from before the unlock.
        var itemCopy = item.DeepClone();
        
        item.UnlockLocalPlayer();

        // If the session craftables list is missing or lacks the id, the id is recorded and the
        // item is added to the shop. Otherwise, the id is moved to the end of that list and the
        // method returns early with wasAlreadyUnlocked true, leaving the shop lists unchanged.
        if (UnlockedDataUtils.SessionCraftables() == null || !UnlockedDataUtils.SessionCraftables().Contains(craftableItemDef.GUID))
        {
            SessionUnlockedItems.Add(craftableItemDef.GUID);
        }
        else
        {
            UnlockedDataUtils.SessionCraftables().Remove(craftableItemDef.GUID);
            UnlockedDataUtils.SessionCraftables().Add(craftableItemDef.GUID);
            ShopUIContentLoader.CachedAllItems = default;
            wasAlreadyUnlocked = true;
            return itemCopy;
        }

        // Remove followed by Add replaces any existing entry for this id.
        Craftables.Remove(guid);
        Craftables.Add(guid, item);
        UnlockedDataUtils.crafts?.Add(craftableItemDef.GUID);

        ShopUIContentLoader.CachedAllItems = default;
        allItems.Add(item);

        // The item goes right after the previous one; indexOfPreviousItem 2 inserts it at index 3.
        // The value must be between -1 and Count-1, or Insert throws.
        categorisedShop[craftableItemDef.SubCategory].Insert(indexOfPreviousItem+1, item);

        wasAlreadyUnlocked = false;

        return itemCopy;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TryAddItem(GUIDUnion carryableGuid)
    {
        // Only ids already in Craftables are unlocked. Any other id logs an error and changes
        // nothing.
        if (!Craftables.TryGetValue(carryableGuid, out var item))
        {
            Debug.LogError("Was already gone");
            return;
        }
        item.UnlockLocalPlayer();
    }
}
