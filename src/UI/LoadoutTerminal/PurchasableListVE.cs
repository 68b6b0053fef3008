/*
 * Shows one category of PurchasableItems in a ScrollList. Init stores the items, the affordability
 * test and the ScrollView, and defers building the ScrollList until the element attaches to a
 * panel; Setup then wires row creation, binding and choice. A chosen row passes through
 * ItemsSelected to Select, which raises OnSelected and plays a sound picked from the item's
 * context text. Refresh and RefreshItems rebind rows on the built ScrollList.
 */
using System.Collections.Generic;
using System.Linq;
using Client;
using Opsive.Shared.Inventory;
using UnityEngine;
using UnityEngine.UIElements;
namespace UI.LoadoutTerminal
{
    public partial class PurchasableListVE : VisualElement
    {
        public ScrollView scrollView;
        public System.Action<PurchasableItem> OnSelected;
        public List<PurchasableItem> Items;
        public ScrollList<PurchasableItem> scrollList;
        public PurchasableItem lastSelection;
        public FabricatorData fabricationData;
        public System.Func<PurchasableItem, bool> CanAffordFunc;
        public ScrollView scroll
        {
            get
            {
                return scrollView;
            }

            set
            {
                scrollView = value;
            }
        }
        public void Setup(AttachToPanelEvent evt)
        {
            // Runs on the first attach only, since it unregisters itself; a later reattach keeps
            // this ScrollList.
            scrollList = new ScrollList<PurchasableItem> { ve = scroll };
            UnregisterCallback<AttachToPanelEvent>(Setup);
            // With no Items, the ScrollList exists but has no source or callbacks.
            if (Items != null)
            {
                scrollList.makeItem = MakeItem;
                scrollList.bindItem = BindItem;
                scrollList.itemsSource = Items;
                scrollList.onItemsChosen += delegate (IEnumerable<object> objects)
                {
                    // Only the first chosen object is used.
                    ItemsSelected((PurchasableItem)objects.FirstOrDefault());
                };
            }
        }
        public void Init(VisualTreeAsset listItem, List<PurchasableItem> items, FabricatorData data, System.Func<PurchasableItem, bool> CanAffordFunc)
        {
            this.CanAffordFunc = CanAffordFunc;
            Items = items;
            scroll = this.Q<ScrollView>();
            fabricationData = data;
            // Setup is registered when a row template is given or items is null; a null template
            // with items leaves scrollList unset, and Refresh, RefreshItems and ItemsSelected use
            // it.
            if (listItem != null || items == null)
            {
                RegisterCallback<AttachToPanelEvent>(Setup);
            }
        }
        public void Select(int v)
        {
            // An index outside Items, such as -1 from a failed FindIndex, clears lastSelection and
            // does nothing else.
            lastSelection = v >= 0 && v < Items.Count ? Items[v] : null;
            if (lastSelection != null)
            {
                OnSelected?.Invoke(lastSelection);
                if (lastSelection.Context != null)
                {
                    SYSALIN.Client.UserData.UnlockOptions unlockOptions = lastSelection.UnlockOptions;
                    // OnSelected has already fired; only the sound is skipped for items that can't
                    // be unlocked but list unlock operations.
                    if (!unlockOptions.CanUnlock && lastSelection.UnlockOptions.Operations != null)
                    {
                        return;
                    }

                    // The first substring match in this order picks the sound; "redeploy" contains
                    // "deploy", so it has to be tested before it.
                    if (lastSelection.Context.Text.Contains("equip"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Equipped_Loadout_Switched);
                    }
                    else if (lastSelection.Context.Text.Contains("extend study date"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Expansion);
                    }
                    else if (lastSelection.Context.Text.Contains("stow"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Unequip);
                    }
                    else if (lastSelection.Context.Text.Contains("review"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Model_Change);
                    }
                    else if (lastSelection.Context.Text.Contains("unlock"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Studied);
                    }
                    else if (lastSelection.Context.Text.Contains("redeploy"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Redeployed);
                    }
                    else if (lastSelection.Context.Text.Contains("renew"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Renewed);
                    }
                    else if (lastSelection.Context.Text.Contains("dispose"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Disposed);
                    }
                    else if (lastSelection.Context.Text.Contains("deploy"))
                    {
                        SFXManager.PlaySound(SFXManager.SFXEvent.Biometric_Loadout_Item_Deployed);
                    }
                }
            }
        }
        /// <summary>
        /// Makes one empty row of the list.
        /// </summary>
        public VisualElement MakeItem()
        {
            return new PurchasableVE();
        }

        public void BindItem(VisualElement item, PurchasableItem data)
        {
            PurchasableVE purchasableVE = (item as PurchasableVE);
            // A row is filled when the item has craft rules or is unlocked; an override context
            // shows as affordable without asking CanAffordFunc.
            if (data?.CraftingRules != null || (data != null && data.IsUnlocked))
            {
                purchasableVE.SetState(data.Context.Override || CanAffordFunc(data) ? PurchasableVE.EAffordance.affordable : PurchasableVE.EAffordance.notAffordable);
                purchasableVE.Init(data);
            }
            else
            {
                if (purchasableVE != null)
                {
                    // Null data, or data without craft rules that isn't unlocked, resets the row
                    // through Init(null).
                    purchasableVE.Init(null);
                }
            }
        }
        public void ClearSelection()
        {
            scrollList?.ClearSelection();
        }
        public void Refresh()
        {
            PurchasableItem purchasableItem = lastSelection;
            // A remembered selection that can no longer be unlocked is cleared before the rows
            // rebind.
            if (purchasableItem?.UnlockOptions != null && !purchasableItem.UnlockOptions.CanUnlock)
            {
                scrollList.ClearSelection();
            }

            scrollList.RefreshItems();
        }
        public void ItemsSelected(PurchasableItem selectedItem)
        {
            // The visible selection is cleared for items without craft rules that aren't unlocked,
            // yet Select still runs and raises OnSelected for them.
            if (selectedItem?.CraftingRules == null && (selectedItem == null || !selectedItem.IsUnlocked))
            {
                scrollList.ClearSelection();
            }

            // Matches by GUID; a null selectedItem never matches, giving -1.
            Select(Items.FindIndex(delegate (PurchasableItem a)
          {
              GUIDUnion? gUIDUnion = selectedItem?.GUID;
              return gUIDUnion.HasValue && a.GUID == gUIDUnion.GetValueOrDefault();
          }));
        }
        /// <summary>
        /// Works on the ScrollList built in Setup, swapping in items as the source and rebinding
        /// every row.
        /// </summary>
        public void RefreshItems(List<PurchasableItem> items)
        {
            Items = items;
            scrollList.makeItem = MakeItem;
            scrollList.bindItem = BindItem;
            scrollList.itemsSource = Items;
            scrollList.onItemsChosen += delegate (IEnumerable<object> objects)
            {
                ItemsSelected((PurchasableItem)objects.FirstOrDefault());
            };
            scrollList.RefreshItems();
        }
        public void StopWheelPropagation(WheelEvent evt)
        {
            // Stops the wheel event here so ancestors don't receive it.
            evt.StopImmediatePropagation();
        }
    }
}
