namespace ResourceAssets
{
    /// <summary>
    /// Combines resource and presentable contracts with a category and crafting rules.
    /// </summary>
    public interface ICraftableResourceAsset : IResourceAsset, IPresentableResourceAsset 
    {
        PurchasableItemSubCategory Category { get; }
        CraftingRules CraftingRules { get; }
    }
}
