namespace ResourceAssets
{
    /// <summary>
    /// An asset that a container lists: the object itself and the id it is found by.
    /// </summary>
    public interface IResourceAsset
    {
        UnityEngine.Object Asset { get; }
        GUIDUnion AssetGuid { get; }

        /// <summary>The same id as AssetGuid.</summary>
        GUIDUnion AssetGUID => AssetGuid;
    }
}
