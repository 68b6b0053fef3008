namespace ResourceAssets
{
    /// <summary>
    /// A mutator reference reads as the referenced mutator's context info.
    /// </summary>
    public partial class MutatorRef : IResourceAssetContextInfo
    {
    }
}
