using System.Collections.Generic;
using Client;
using Gameplay.Factory;
using ResourceAssets;
using SYSALIN.Client.Player.Interactions;

namespace UI.LoadoutTerminal
{
    /// <summary>
    /// Reveals items to the shop: the category, craft rules and context of each item by GUID,
    /// made once and kept, and the descriptors and looks the shop knows.
    /// </summary>
    public class ItemRevealer
    {
        /// <summary>
        /// The category mods are listed under.
        /// </summary>
        public static PurchasableItemSubCategory ModsCategory = PurchasableItemSubCategory.Mods_Offensive;

        private static readonly Dictionary<GUIDUnion, PurchasableItemSubCategory> categories = new Dictionary<GUIDUnion, PurchasableItemSubCategory>();
        private static readonly Dictionary<GUIDUnion, CraftingRules> craftRules = new Dictionary<GUIDUnion, CraftingRules>();
        private static readonly Dictionary<GUIDUnion, ContextInfoViewModel> contexts = new Dictionary<GUIDUnion, ContextInfoViewModel>();
        private static readonly Dictionary<(GUIDUnion, int), GUIDUnion> appearanceGuids = new Dictionary<(GUIDUnion, int), GUIDUnion>();

        public FabricatorData Data;
        public CarryableFactoryLogic Logic;

        public ItemRevealer(FabricatorData data, CarryableFactoryLogic logic)
        {
            Data = data;
            Logic = logic;
        }

        /// <summary>
        /// A shelf station with nothing on it, shown until the real stock is revealed.
        /// </summary>
        public ShelfStation CreateDummyStation()
        {
            return new ShelfStation();
        }

        public static void SetItemCategory(GUIDUnion guid, PurchasableItemSubCategory category) => categories[guid] = category;

        public static void SetItemCraftRules(GUIDUnion guid, CraftingRules rules) => craftRules[guid] = rules;

        public static void SetItemContext(GUIDUnion guid, ContextInfoViewModel context) => contexts[guid] = context;

        /// <summary>
        /// The item's category; an item never set stays unselected.
        /// </summary>
        public static PurchasableItemSubCategory GetOrCreateItemCategory(GUIDUnion guid)
        {
            if (!categories.TryGetValue(guid, out var category))
            {
                category = PurchasableItemSubCategory.Unselected;
                categories[guid] = category;
            }

            return category;
        }

        public static CraftingRules GetOrCreateItemCraftRules(GUIDUnion guid)
        {
            if (!craftRules.TryGetValue(guid, out var rules))
            {
                rules = new CraftingRules();
                craftRules[guid] = rules;
            }

            return rules;
        }

        /// <summary>
        /// The item's context info; an item never set gets one headed with its GUID.
        /// </summary>
        public static ContextInfoViewModel GetOrCreateItemContext(GUIDUnion guid)
        {
            if (!contexts.TryGetValue(guid, out var context))
            {
                context = new ContextInfoViewModel { Header = guid.ToString() };
                contexts[guid] = context;
            }

            return context;
        }

        /// <summary>
        /// The GUID one look of an item is known by: the item's type with the look's number
        /// after the item's own.
        /// </summary>
        public static GUIDUnion UnifiedAppearanceGUIDFromAppearance(GUIDUnion itemGuid, int appearanceIndex)
        {
            if (!appearanceGuids.TryGetValue((itemGuid, appearanceIndex), out var guid))
            {
                guid = new GUIDUnion(itemGuid.Derived, itemGuid.Instance * 1000 + appearanceIndex);
                appearanceGuids[(itemGuid, appearanceIndex)] = guid;
            }

            return guid;
        }

        /// <summary>
        /// The descriptor of the item the craft data names, from the global item list; an empty
        /// descriptor when the list has none.
        /// </summary>
        public static ItemDescriptor GetDescriptorForCraftData(GUIDUnion guid)
        {
            foreach (var descriptor in ResourceLink.Global.carryableResources.ItemDescriptors)
            {
                if (descriptor != null && descriptor.CreateGUID() == guid)
                    return descriptor;
            }

            return new ItemDescriptor { Guid = guid };
        }
    }
}
