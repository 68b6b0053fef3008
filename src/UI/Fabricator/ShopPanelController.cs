/*
 * Builds and tracks the shop's per-category item lists. SetupShop turns every item descriptor and
 * every fabricator carryable into a PurchasableItem grouped by subcategory and fills the mods
 * category. It then moves starting items to the front of their categories and Derived 8 items to
 * the end of the mods list, and creates one PurchasableListVE per category. A choice in any list
 * comes back through ItemSelected, which sets SelectedItem (raising OnItemSelected) and clears the
 * other lists. Dispose drops the lists so the next SetupShop rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Client;
using Client.Player.Interactions;
using Opsive.Shared.Inventory;
using Opsive.UltimateCharacterController.Inventory;
using ResourceAssets;
using UI.Core;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.UIElements;
using ResourceLink = Client.ResourceLink;
namespace UI.Fabricator
{
    public partial class ShopPanelController
    {
        /// <summary>
        /// Raised on every SelectedItem assignment, including the null set by ClearSelection.
        /// </summary>
        public System.Action<PurchasableItem> OnItemSelected;
        public Dictionary<PurchasableItemSubCategory, PurchasableListVE> shopCategories;
        public FabricatorData fabricatorData;
        public PurchasableItem selectedItem;
        /// <summary>
        /// Read from ResourceLink on each access rather than stored.
        /// </summary>
        public CraftData data => ResourceLink.Carryable.fabricator.fabricatorCraftData;
        public PurchasableItem SelectedItem
        {
            get
            {
                return selectedItem;
            }

            set
            {
                selectedItem = value;
                OnItemSelected?.Invoke(value);
            }
        }
        public void ClearSelection()
        {
            // OnItemSelected fires with null before the lists clear their own selections.
            SelectedItem = null;
            for (int i = 0; i < shopCategories.Count; i++)
            {
                shopCategories.ElementAt(i).Value.ClearSelection();
            }
        }
        public void Refresh()
        {
            for (int i = 0; i < shopCategories.Count; i++)
            {
                shopCategories.ElementAt(i).Value.Refresh();
            }
        }
        public void SetupShop(VisualTreeAsset itemAsset, Func<PurchasableItem, bool> CanAffordFunc)
        {
            // Later calls keep the built lists until Dispose sets this back to null.
            if (shopCategories == null)
            {
                shopCategories = new Dictionary<PurchasableItemSubCategory, PurchasableListVE>();
                Dictionary<PurchasableItemSubCategory, List<PurchasableItem>> categoriesIndexedByItems = new Dictionary<PurchasableItemSubCategory, List<PurchasableItem>>();
                int i = 0;
                // Ranks a descriptor 1 as soon as any of its minimum material amounts is above 0,
                // and 0 when it has no factory data, no amount list or only amounts of 0 or less;
                // for amounts {0, 0.5} it returns 1, so an ascending sort puts descriptors needing
                // no material first.
                Func<ItemDescriptor, int> sorter = delegate (ItemDescriptor a)
                {
                    if (a.FactoryDatas == null)
                    {
                        return 0;
                    }

                    List<double> materialMinimumUseds = fabricatorData.GetMaterialMinimumUseds(a.Source);
                    if (materialMinimumUseds == null)
                    {
                        return 0;
                    }

                    for (int j = 0; j < materialMinimumUseds.Count; j++)
                    {
                        if (materialMinimumUseds[j] > 0.0)
                        {
                            return 1;
                        }
                    }

                    return 0;
                };
                List<PurchasableItem> modsItems = new List<PurchasableItem>();
                List<ItemDescriptor> itemDescriptors = new List<ItemDescriptor>(ResourceLink.Global.carryableResources.ItemDescriptors);
                foreach (ItemDescriptor item in itemDescriptors)
                {
                    PurchasableItemSubCategory purchasableItemSubCategory = ItemRevealer.GetOrCreateItemCategory(item.CreateGUID());
                    if (!categoriesIndexedByItems.ContainsKey(purchasableItemSubCategory))
                    {
                        categoriesIndexedByItems[purchasableItemSubCategory] = new List<PurchasableItem>();
                    }

                    PurchasableItem descriptorItem = new PurchasableItem
                    {
                        CraftingRules = ItemRevealer.GetOrCreateItemCraftRules(item.CreateGUID()),
                        Context = ItemRevealer.GetOrCreateItemContext(item.CreateGUID()),
                        GUID = item.CreateGUID(),
                        Category = purchasableItemSubCategory,
                        IsUnlocked = false
                    };
                    // An item goes to the mods list unless tier handler i or i + 1 exists and is
                    // marked default; an index past the end of tierHandlers counts as not default.
                    if ((fabricatorData.tierHandlers.Count <= i || !fabricatorData.tierHandlers[i].state.IsDefaultItem) && (fabricatorData.tierHandlers.Count <= i + 1 || !fabricatorData.tierHandlers[i + 1].state.IsDefaultItem))
                    {
                        modsItems.Add(descriptorItem);
                    }

                    categoriesIndexedByItems[purchasableItemSubCategory].Add(descriptorItem);
                }

                // Mods are ordered by ascending GUID Instance, then replace the mods category's
                // list outright, so descriptor items grouped under that key are no longer listed
                // there.
                modsItems.Sort((PurchasableItem a, PurchasableItem b) => a.GUID.Instance.CompareTo(b.GUID.Instance));
                categoriesIndexedByItems[ItemRevealer.ModsCategory] = modsItems;
                List<PurchasableItem> startingItems = new List<PurchasableItem>();
                foreach (int tierCarryableResource in ResourceLink.Global.playervisualResources.TierCarryableResources)
                {
                    if (ResourceLink.Carryable.items[tierCarryableResource].GetComponent<Inventory>().GetCarryableInteraction() is IAppearanceProvider appearanceProvider && appearanceProvider != null)
                    {
                        foreach (IAppearance appearance in appearanceProvider.Appearances)
                        {
                            GUIDUnion guidfromIndex = new GUIDUnion(appearanceProvider.Guid.Derived, appearanceProvider.Guid.Instance);
                            ItemRevealer.UnifiedAppearanceGUIDFromAppearance(guidfromIndex, appearance.AppearanceIndex);
                        }
                    }
                }

                // i restarts and rises with each carryable here, so carryable k is tested against
                // tier handlers k and k + 1: with two handlers, the third carryable (k = 2) is
                // past the end for both and becomes a starting item.
                i = 0;
                foreach (int carryableGuid in ResourceLink.Carryable.fabricator.carryableGuids.Resource)
                {
                    // Each carryable's GUID uses Derived 4 with the resource value as Instance,
                    // and that GUID keys its category and craft rules.
                    PurchasableItemSubCategory itemCategory = ItemRevealer.GetOrCreateItemCategory(new GUIDUnion(4, carryableGuid));
                    if (!categoriesIndexedByItems.ContainsKey(itemCategory))
                    {
                        categoriesIndexedByItems[itemCategory] = new List<PurchasableItem>();
                    }

                    PurchasableItem fabricatorItem = new PurchasableItem
                    {
                        CraftingRules = ResourceLink.Carryable.fabricator.fabricatorCraftData.GetCraftRules(new GUIDUnion(4, carryableGuid)),
                        Context = ContextInfoBank.Instance.vars.ChoosePurchasableItem[carryableGuid],
                        GUID = new GUIDUnion(4, carryableGuid),
                        Category = itemCategory,
                        IsUnlocked = false
                    };
                    if ((fabricatorData.tierHandlers.Count <= i || !fabricatorData.tierHandlers[i].state.IsDefaultItem) && (fabricatorData.tierHandlers.Count <= i + 1 || !fabricatorData.tierHandlers[i + 1].state.IsDefaultItem))
                    {
                        startingItems.Add(fabricatorItem);
                    }

                    categoriesIndexedByItems[itemCategory].Add(fabricatorItem);
                    i++;
                }

                // Starting items sort by the rank of their descriptor; List.Sort is unstable, so
                // equal ranks may swap.
                startingItems.Sort((PurchasableItem a, PurchasableItem b) => sorter(ItemRevealer.GetDescriptorForCraftData(a.GUID.Base)).CompareTo(sorter(ItemRevealer.GetDescriptorForCraftData(b.GUID.Base))));
                // Each starting item is removed from every list holding it and inserted at index 0
                // of its own category. Front insertion reverses the sorted order within a
                // category: sorted A (rank 0) then B (rank 1) end as B, A.
                foreach (PurchasableItem startingItem in startingItems)
                {
                    foreach (List<PurchasableItem> value in categoriesIndexedByItems.Values)
                    {
                        if (value.Contains(startingItem))
                        {
                            value.Remove(startingItem);
                            continue;
                        }
                    }

                    categoriesIndexedByItems[startingItem.Category].Insert(0, startingItem);
                }

                // The mods category is found by string form; within it each Derived 8 item is
                // removed and appended, which moves them all to the end in their existing order.
                // Iterating a copy keeps the edits from disturbing the loop, and the break ends
                // the search at the first match.
                foreach (PurchasableItemSubCategory key in categoriesIndexedByItems.Keys)
                {
                    if (key.ToString() == ItemRevealer.ModsCategory.ToString())
                    {
                        foreach (PurchasableItem modItem in new List<PurchasableItem>(categoriesIndexedByItems[key]))
                        {
                            if (modItem.GUID.Derived == 8)
                            {
                                categoriesIndexedByItems[key].Remove(modItem);
                                categoriesIndexedByItems[key].Add(modItem);
                            }
                        }

                        break;
                    }
                }

                foreach (KeyValuePair<PurchasableItemSubCategory, List<PurchasableItem>> categoryItems in categoriesIndexedByItems)
                {
                    PurchasableItemSubCategory category = categoryItems.Key;
                    // In the list, an item is affordable only when CanAffordFunc accepts it and
                    // its context has no override.
                    PurchasableListVE purchasableListVE = Games.CreateList<PurchasableItem, VisualElement>("scroll-view", itemAsset);
                    purchasableListVE.Init(itemAsset, categoryItems.Value, fabricatorData, (PurchasableItem item) => CanAffordFunc(item) && !item.Context.Override);
                    // Adds ItemSelected to the list's OnSelected without dropping handlers already
                    // there.
                    purchasableListVE.OnSelected = (Action<PurchasableItem>)Delegate.Combine(purchasableListVE.OnSelected, new Action<PurchasableItem>(ItemSelected));
                    shopCategories[category] = purchasableListVE;
                }
            }
        }
        public void ItemSelected(PurchasableItem item)
        {
            // SelectedItem is set first so OnItemSelected fires, then every other category clears
            // its selection, leaving one selected row across all lists; the item's own list keeps
            // its row.
            SelectedItem = item;
            for (int i = 0; i < shopCategories.Count; i++)
            {
                PurchasableItemSubCategory key = shopCategories.ElementAt(i).Key;
                PurchasableListVE value = shopCategories.ElementAt(i).Value;
                if (value != null && key != item.Category)
                {
                    value.ClearSelection();
                }
            }
        }
        public int OfferedItemCount()
        {
            // Requires SetupShop to have run; after Dispose, shopCategories is null.
            int count = 0;
            foreach (PurchasableListVE value in shopCategories.Values)
            {
                count += value.Items.Count;
            }

            return count;
        }
        public void Dispose()
        {
            // Only drops the reference; the next SetupShop builds every list anew.
            shopCategories = null;
        }
    }
}
