namespace ResourceAssets
{
    public partial class ResourceAssetRef
    {
        /// <summary>
        /// The id of the referenced asset, by the name the data tables read it.
        /// </summary>
        public GUIDUnion Guid => guid;
    }
}
