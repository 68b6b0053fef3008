using ResourceAssets;
using SYSALIN.Client.Player.Interactions;
using UI.Core;

namespace UI.LoadoutTerminal
{
    /// <summary>
    /// What the fabricator's shop reads of an entry: its definition, name, categories, trade
    /// terms and recycling value.
    /// </summary>
    public partial class PurchasableItem
    {
        /// <summary>
        /// Holds the asset that defines the item, such as a weapon or an ability.
        /// </summary>
        public class ItemDefinitionHolder
        {
            public UnityEngine.ScriptableObject itemDefinition;
        }

        /// <summary>
        /// The craftable definition the shop listed this entry from.
        /// </summary>
        public object itemDef;

        /// <summary>
        /// Set for entries that only computer-run players use; the shop leaves them out.
        /// </summary>
        public bool AI;

        public FreeOrFor FreeOrFor;

        public ItemCategorySupplementary Supplementary;

        /// <summary>
        /// The shop section the entry belongs to: its category's parent.
        /// </summary>
        public PurchasableItemParentCategory ItemCategory => ParentCategory;

        /// <summary>
        /// How a crate entry is made up; Standard for everything else.
        /// </summary>
        public CrateType crateType;

        /// <summary>
        /// Used when the definition is not itself the fabricateable asset.
        /// </summary>
        public Fabricateable fabricateableAsset;

        public UnityEngine.ScriptableObject ScriptableObject => itemDef as UnityEngine.ScriptableObject;

        public ItemDefinitionHolder SO => new ItemDefinitionHolder { itemDefinition = ScriptableObject };

        public Fabricateable FabricateableAsset => itemDef is Fabricateable fabricateable ? fabricateable : fabricateableAsset;

        public GUIDUnion ItemID => GUID;

        public PurchasableItemSubCategory ItemSubCategory => Category;

        public string Name => Context != null && !string.IsNullOrEmpty(Context.Header) ? Context.Header : GUID.ToString();

        /// <summary>
        /// A copy of the entry with its own context, so that changing the copy leaves this one.
        /// </summary>
        public PurchasableItem DeepClone()
        {
            var copy = (PurchasableItem)MemberwiseClone();
            if (Context != null)
                copy.Context = new ContextInfoViewModel(Context);
            return copy;
        }

        /// <summary>
        /// Unlocks the entry for the local player.
        /// </summary>
        public void UnlockLocalPlayer()
        {
            IsUnlocked = true;
        }

        /// <summary>
        /// What recycling the item pays back: its recycle amount, or nothing when it cannot be
        /// recycled.
        /// </summary>
        public int RecalculateAuctionProfit()
        {
            return CraftingRules.CanBeRecycled ? CraftingRules.Recycle.Amount : 0;
        }
    }
}
