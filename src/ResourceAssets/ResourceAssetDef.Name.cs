namespace ResourceAssets
{
    public partial class ResourceAssetDef<T>
    {
        /// <summary>
        /// The name of the asset the definition holds, as the asset's own name reads.
        /// </summary>
        public string name => DisplayName;
    }
}
