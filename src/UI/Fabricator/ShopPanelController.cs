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
    /// <summary>
    /// Builds the per-category item lists once and keeps a single selection across all categories.
    /// </summary>
    public partial class ShopPanelController
    {
        public System.Action<PurchasableItem> OnItemSelected;
        public Dictionary<PurchasableItemSubCategory, PurchasableListVE> shopCategories;
        public FabricatorData fabricatorData;
        public PurchasableItem selectedItem;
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
            // The shop is built only once. Dispose sets shopCategories to null, which allows a
            // rebuild.
            if (shopCategories == null)
            {
                shopCategories = new Dictionary<PurchasableItemSubCategory, PurchasableListVE>();
                Dictionary<PurchasableItemSubCategory, List<PurchasableItem>> categoriesIndexedByItems = new Dictionary<PurchasableItemSubCategory, List<PurchasableItem>>();
                int i = 0;
                // Items with any positive minimum material use sort as 1, others as 0, so free
                // items come first in an ascending sort.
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
                List<PurchasableItem> list = new List<PurchasableItem>();
                List<ItemDescriptor> list2 = new List<ItemDescriptor>(ResourceLink.Global.carryableResources.ItemDescriptors);
                foreach (ItemDescriptor item in list2)
                {
                    PurchasableItemSubCategory purchasableItemSubCategory = ItemRevealer.GetOrCreateItemCategory(item.CreateGUID());
                    if (!categoriesIndexedByItems.ContainsKey(purchasableItemSubCategory))
                    {
                        categoriesIndexedByItems[purchasableItemSubCategory] = new List<PurchasableItem>();
                    }

                    PurchasableItem item2 = new PurchasableItem
                    {
                        CraftingRules = ItemRevealer.GetOrCreateItemCraftRules(item.CreateGUID()),
                        Context = ItemRevealer.GetOrCreateItemContext(item.CreateGUID()),
                        GUID = item.CreateGUID(),
                        Category = purchasableItemSubCategory,
                        IsUnlocked = false
                    };
                    // i is never advanced in this loop, so the tier test always checks handlers 0
                    // and 1.
                    if ((fabricatorData.tierHandlers.Count <= i || !fabricatorData.tierHandlers[i].state.IsDefaultItem) && (fabricatorData.tierHandlers.Count <= i + 1 || !fabricatorData.tierHandlers[i + 1].state.IsDefaultItem))
                    {
                        list.Add(item2);
                    }

                    categoriesIndexedByItems[purchasableItemSubCategory].Add(item2);
                }

                list.Sort((PurchasableItem a, PurchasableItem b) => a.GUID.Instance.CompareTo(b.GUID.Instance));
                // All filtered descriptor items replace the mods category contents, sorted by
                // instance id.
                categoriesIndexedByItems[ItemRevealer.ModsCategory] = list;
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

                i = 0;
                foreach (int item3 in ResourceLink.Carryable.fabricator.carryableGuids.Resource)
                {
                    PurchasableItemSubCategory orCreateItemCategory = ItemRevealer.GetOrCreateItemCategory(new GUIDUnion(4, item3));
                    if (!categoriesIndexedByItems.ContainsKey(orCreateItemCategory))
                    {
                        categoriesIndexedByItems[orCreateItemCategory] = new List<PurchasableItem>();
                    }

                    PurchasableItem item4 = new PurchasableItem
                    {
                        CraftingRules = ResourceLink.Carryable.fabricator.fabricatorCraftData.GetCraftRules(new GUIDUnion(4, item3)),
                        Context = ContextInfoBank.Instance.vars.ChoosePurchasableItem[item3],
                        GUID = new GUIDUnion(4, item3),
                        Category = orCreateItemCategory,
                        IsUnlocked = false
                    };
                    if ((fabricatorData.tierHandlers.Count <= i || !fabricatorData.tierHandlers[i].state.IsDefaultItem) && (fabricatorData.tierHandlers.Count <= i + 1 || !fabricatorData.tierHandlers[i + 1].state.IsDefaultItem))
                    {
                        startingItems.Add(item4);
                    }

                    categoriesIndexedByItems[orCreateItemCategory].Add(item4);
                    i++;
                }

                // Starting items are removed from every category and reinserted at the front of
                // their own. Inserting each one at index 0 reverses the sorted order.
                startingItems.Sort((PurchasableItem a, PurchasableItem b) => sorter(ItemRevealer.GetDescriptorForCraftData(a.GUID.Base)).CompareTo(sorter(ItemRevealer.GetDescriptorForCraftData(b.GUID.Base))));
                foreach (PurchasableItem item5 in startingItems)
                {
                    foreach (List<PurchasableItem> value in categoriesIndexedByItems.Values)
                    {
                        if (value.Contains(item5))
                        {
                            value.Remove(item5);
                            continue;
                        }
                    }

                    categoriesIndexedByItems[item5.Category].Insert(0, item5);
                }

                foreach (PurchasableItemSubCategory key in categoriesIndexedByItems.Keys)
                {
                    if (key.ToString() == ItemRevealer.ModsCategory.ToString())
                    {
                        // Iterates a copy because type 8 items are moved to the end of the same
                        // list.
                        foreach (PurchasableItem item6 in new List<PurchasableItem>(categoriesIndexedByItems[key]))
                        {
                            if (item6.GUID.Derived == 8)
                            {
                                categoriesIndexedByItems[key].Remove(item6);
                                categoriesIndexedByItems[key].Add(item6);
                            }
                        }

                        break;
                    }
                }

                foreach (KeyValuePair<PurchasableItemSubCategory, List<PurchasableItem>> item7 in categoriesIndexedByItems)
                {
                    PurchasableItemSubCategory key2 = item7.Key;
                    PurchasableListVE purchasableListVE = Games.CreateList<PurchasableItem, VisualElement>("scroll-view", itemAsset);
                    // Items whose context has Override are never affordable here. BindItem
                    // separately shows Override items as affordable.
                    purchasableListVE.Init(itemAsset, item7.Value, fabricatorData, (PurchasableItem item) => CanAffordFunc(item) && !item.Context.Override);
                    purchasableListVE.OnSelected = (Action<PurchasableItem>)Delegate.Combine(purchasableListVE.OnSelected, new Action<PurchasableItem>(ItemSelected));
                    shopCategories[key2] = purchasableListVE;
                }
            }
        }
        public void ItemSelected(PurchasableItem item)
        {
            SelectedItem = item;
            for (int i = 0; i < shopCategories.Count; i++)
            {
                PurchasableItemSubCategory key = shopCategories.ElementAt(i).Key;
                PurchasableListVE value = shopCategories.ElementAt(i).Value;
                // Selecting in one category clears the selection in all the others.
                if (value != null && key != item.Category)
                {
                    value.ClearSelection();
                }
            }
        }
        public int OfferedItemCount()
        {
            int num = 0;
            foreach (PurchasableListVE value in shopCategories.Values)
            {
                num += value.Items.Count;
            }

            return num;
        }
        public void Dispose()
        {
            shopCategories = null;
        }
    }
}
