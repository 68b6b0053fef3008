using ResourceAssets;

public partial struct GUIDUnion
{
    /// <summary>
    /// The def listed under this id in the enabled containers; null if none.
    /// </summary>
    public IResourceAsset Data => GetAssetFromGUID(this);

    /// <summary>
    /// The def under this id when the menus can show it; null otherwise.
    /// </summary>
    public IPresentableResourceAsset Presentable() => Data as IPresentableResourceAsset;

    public bool IsPresentable(out ResourceAssetRegistry.RegisteredAsset<IPresentableResourceAsset> presentable)
    {
        IPresentableResourceAsset asset = Presentable();
        presentable = new ResourceAssetRegistry.RegisteredAsset<IPresentableResourceAsset>(asset);
        return asset != null;
    }

    /// <summary>
    /// Whether the def under this id is a presentable of type T.
    /// </summary>
    public bool IsPresentable<T>() where T : class => Presentable() is T;

    public bool IsDef<T>(out ResourceAssetRegistry.RegisteredAsset<T> def) where T : class
    {
        T asset = Data as T;
        def = new ResourceAssetRegistry.RegisteredAsset<T>(asset);
        return asset != null;
    }

    /// <summary>
    /// The id itself, as a slot's entry hands it back.
    /// </summary>
    public GUIDUnion ThisBackToGuid => this;
}
