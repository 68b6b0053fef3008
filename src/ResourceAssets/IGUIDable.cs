namespace ResourceAssets
{
    /// <summary>
    /// Anything known by an asset id.
    /// </summary>
    public interface IGUIDable
    {
        GUIDUnion AssetGUID { get; }
    }
}
