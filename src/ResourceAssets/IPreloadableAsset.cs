namespace ResourceAssets
{
    /// <summary>
    /// A definition that can ask for its asset to be loaded before it is needed.
    /// </summary>
    public interface IPreloadableAsset
    {
        bool PreloadAsset { get; set; }
    }
}
