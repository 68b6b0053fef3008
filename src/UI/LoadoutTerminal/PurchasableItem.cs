/*
 * Holds one shop entry: its GUID, subcategory, craft rules, display context and unlock data, with
 * Category and GUID as plain accessors over their fields. GetNonFabricatorItem builds an already
 * unlocked entry for an item fetched from ItemManager, wrapping its carryable's context in a new
 * view model.
 */
using Client.Player.Interactions;
using Opsive.UltimateCharacterController.Inventory;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;
namespace UI.LoadoutTerminal
{
    public partial class PurchasableItem
    {
        public ResourceAssets.CraftingRules CraftingRules;
        public ContextInfoViewModel Context;
        public bool IsUnlocked;
        public SYSALIN.Client.UserData.UnlockOptions UnlockOptions;
        public ResourceAssets.PurchasableItemSubCategory category;
        public GUIDUnion guid;
        [System.NonSerialized]
        public bool SharedSessionUnlocked;
        public ResourceAssets.PurchasableItemSubCategory Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
            }
        }
        /// <summary>
        /// Keeps the high four bits of the subcategory's byte, so subcategory value 0x3A gives
        /// parent 0x30.
        /// </summary>
        public ResourceAssets.PurchasableItemParentCategory ParentCategory => (ResourceAssets.PurchasableItemParentCategory)((byte)Category & 0xF0);
        public GUIDUnion GUID
        {
            get
            {
                return guid;
            }

            set
            {
                guid = value;
            }
        }
        public static PurchasableItem GetNonFabricatorItem(GUIDUnion guid)
        {
            CarryableInteraction item = ItemManager.GetItem<ItemModule>(guid).GetComponent<Inventory>().GetCarryableInteraction();
            ResourceAssets.PurchasableItemSubCategory itemCategory = ItemRevealer.GetOrCreateItemCategory(guid);
            PurchasableItem purchasable = new PurchasableItem
            {
                GUID = guid,
                Category = itemCategory,
                IsUnlocked = true
            };
            ContextInfoViewModel contextInfoViewModel = new ContextInfoViewModel(item.Context);
            purchasable.Context = contextInfoViewModel;
            ResourceAssets.CraftingRules craftRules = ItemRevealer.GetOrCreateItemCraftRules(guid);
            // Expects exactly one cost entry; UnityEngine assertions only run in builds with
            // UNITY_ASSERTIONS defined.
            Assert.AreEqual(craftRules.Cost.Count, 1);
            purchasable.CraftingRules = craftRules;
            return purchasable;
        }
    }
}
