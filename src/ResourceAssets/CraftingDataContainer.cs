/*
 * Holds craftable items of any Unity object type, together with rules saying which item types may
 * be exchanged for which clone-star objects. GetExchangeableItems and CanBeExchanged both read the
 * serialized itemExchangeRulesList. Each CraftableItemDef carries crafting rules, a tag earned on
 * turn-in and an optional item it upgrades, which it turns into task campaign data. The structs
 * below describe creation and recycle costs, the crafting method, and the exchange source with its
 * minimum tier.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/CraftingContainer", fileName = "CraftingDataContainer")]
    public partial class CraftingDataContainer : ResourceAssetContainer<CraftingDataContainer, Object, CraftableItemDef>
    {
        [SerializeField] public List<ItemExchangeRule> itemExchangeRulesList;

        /// <summary>
        /// List.Find returns default(ItemExchangeRule) when no rule has this source type, so the
        /// result is then a null array rather than an empty one. Only the first matching rule is
        /// used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CloneStarObjectRef[] GetExchangeableItems(ItemExchangeType exchangeType) => itemExchangeRulesList.Find(x => x.SourceItemType == exchangeType).ItemRef;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanBeExchanged(GUIDUnion sourceItem, GUIDUnion targetItem)
        {
            // Only the union type of the source GUID is used, not the full GUID.
            var vGuidSource = sourceItem.unionType;
            foreach (var vItemExchangeType in itemExchangeRulesList)
            {
                // Both sides are cast to long so the GUID's union type and the rule's
                // ItemExchangeType compare numerically. Several rules may share a source, and a
                // match in any of them counts.
                if ((long)vGuidSource == (long)vItemExchangeType.SourceItemType) //is a source we allow
                {
                    foreach (var vExchangeableItem in vItemExchangeType.ItemRef)
                    {
                        // Targets are also matched by union type alone, so any item of an allowed
                        // type passes.
                        if (vExchangeableItem.unionType == targetItem.unionType)
                            return true;
                    }
                }
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryRegisterAsset(Object targetObject)
        {
            // Asserts that the asset count lies between 0 and 100 inclusive before adding.
            AssertRangeInclusive(Assets.Count, 0, 100, nameof(TryRegisterAsset));
                
            (Assets as List<CraftableItemDef>).AddModifyOrFallback(
                targetObject.AsFuncDuple((Object tO) => new CraftableItemDef() { resource = tO }), 
                (tA, tO) => tA.resource == tO
            );

            // Reports success whatever the add-or-modify call did. The predicate pairs an existing
            // def with the object by comparing resources.
            return true;
        }
    }
    [System.Serializable]
    public partial class CraftableItemDef : ResourceAssetDef<Object>, ICraftableResourceAsset,
        IPresentableResourceAsset
    {
        [SerializeField] public CraftingRules crafting;

        /// <summary>
        /// The tag a player earns by turning the craftable in.
        /// </summary>
        [SerializeField] public CsTagRef craftTag;

        /// <summary>
        /// The item this craftable upgrades; empty when it upgrades none.
        /// </summary>
        [SerializeField] public GUIDUnion upgradesItem;

        /// <summary>
        /// An unassigned upgradesItem yields null. Otherwise a new TaskCampaignData names the item
        /// to upgrade.
        /// </summary>
        public TaskCampaignData GetTaskCampaignData() => upgradesItem.IsUnassigned() ? null : new TaskCampaignData { GUIDItemToUpgrade = upgradesItem };
        public readonly PurchasableItemSubCategory cox;

        /// <summary>
        /// Always Blueprint, whatever the crafting rules say.
        /// </summary>
        public PurchasableItemSubCategory Category => PurchasableItemSubCategory.Blueprint;
        public CraftingRules CraftingRules => crafting;
        public bool DisplayAsFirstItem => false;
        /// <summary>
        /// Both accessors throw NotSupportedException, so these defs cannot supply context info.
        /// </summary>
        public IResourceAssetContextInfo ContextInfo { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
    }

    /// <summary>
    /// A single CraftingMethod is stored, so at most one of the CanBePrinted, CanBeExchanged and
    /// CanBeInscribed flags is true.
    /// </summary>
    [System.Serializable]
    public struct CraftingRules
    {
        public CraftMethod CraftingMethod;
        public ResourceCurrency Creation;
        public CraftableWithItemExchange ItemExchangeInfo;

        [Code.Utilities.Attributes.BoolToggleButtons("Can be Recycled", "Cannot be Recycled")]
        public bool CanBeRecycled;
        public ResourceCurrency Recycle;

        /// <summary>
        /// What creating the item costs, one entry per resource.
        /// </summary>
        public List<ResourceCurrency> Cost => new List<ResourceCurrency> { Creation };

        public bool CanBePrinted => CraftingMethod == CraftMethod.PrintDrone;
        public bool CanBeExchanged => CraftingMethod == CraftMethod.ItemExchange;
        public bool CanBeInscribed => CraftingMethod == CraftMethod.Insription;
    }
    /// <summary>
    /// An amount of one resource type, used both for creation and for recycling.
    /// </summary>
    [System.Serializable]
    public struct ResourceCurrency
    {
        public SYSALIN.Ship.Object.ResourceType Resource;
        public int Amount;
        public ResourceCurrency(SYSALIN.Ship.Object.ResourceType resource, int amount)
        {
            Resource = resource;
            Amount = amount;
        }
    }
    [System.Serializable]
    public struct CraftableWithItemExchange
    {
        public ItemExchangeType SourceItemType;
        /// <summary>
        /// The inspector limits the tier to values 1 through 5.
        /// </summary>
        [UnityEngine.Range(1, 5)]
        public int MinimumRequiredTier;

        public CraftableWithItemExchange(ItemExchangeType type, int rank)
        {
            SourceItemType = type;
            MinimumRequiredTier = rank;
        }

    }
    /// <summary>
    /// Pairs one source exchange type with the clone-star objects it may be exchanged for. These
    /// are the entries that GetExchangeableItems and CanBeExchanged search.
    /// </summary>
    [System.Serializable]
    public struct ItemExchangeRule
    {
        public ItemExchangeType SourceItemType;
        [CloneStarObjectPicker]
        public CloneStarObjectRef[] ItemRef;
        public ItemExchangeRule(ItemExchangeType sourceItemType, CloneStarObjectRef[] itemRef)
        {
            SourceItemType = sourceItemType;
            ItemRef = itemRef;
        }
    }
}
