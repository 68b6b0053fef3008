namespace ResourceAssets
{
    /// <summary>
    /// A container that hands out the context info of the asset with a given id.
    /// </summary>
    public interface IContextInfoDataContainer
    {
        IResourceAssetContextInfo GetContext(GUIDUnion guid);
    }
}
