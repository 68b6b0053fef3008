namespace ResourceAssets
{
    /// <summary>
    /// Combines resource and presentable contracts with a category and crafting rules.
    /// </summary>
    public interface ICraftableResourceAsset : IResourceAsset, IPresentableResourceAsset 
    {
        PurchasableItemSubCategory Category { get; }
        CraftingRules CraftingRules { get; }

        /// <summary>The id the craftable is listed under.</summary>
        GUIDUnion GUID => AssetGuid;

        /// <summary>The campaign effect of crafting it; null when it upgrades nothing.</summary>
        TaskCampaignData GetTaskCampaignData() => null;

        /// <summary>The shop sub-category it is sold in: its Category.</summary>
        PurchasableItemSubCategory SubCategory => Category;
    }
}
