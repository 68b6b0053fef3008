namespace ResourceAssets
{
    /// <summary>
    /// An asset that the menus show: its context info (name, text, icon) and whether it comes first in a list.
    /// </summary>
    public partial interface IPresentableResourceAsset : IResourceAsset
    {
        IResourceAssetContextInfo ContextInfo { get; set; }
        bool DisplayAsFirstItem { get; }
    }
}
