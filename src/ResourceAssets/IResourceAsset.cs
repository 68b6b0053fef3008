namespace ResourceAssets
{
    /// <summary>
    /// An asset that a container lists: the object itself and the id it is found by.
    /// </summary>
    public interface IResourceAsset : IGUIDable
    {
        UnityEngine.Object Asset { get; }
        GUIDUnion AssetGuid { get; }

        /// <summary>The same id as AssetGuid.</summary>
        new GUIDUnion AssetGUID => AssetGuid;

        GUIDUnion IGUIDable.AssetGUID => AssetGuid;
    }
}
