namespace ResourceAssets
{
    public partial class FenbeRoObjectRef
    {
        /// <summary>
        /// A reference to the object asset that the name identifies, read as GUIDUnion.Parse reads it.
        /// </summary>
        public static FenbeRoObjectRef Create(string assetName)
        {
            return new FenbeRoObjectRef { guid = GUIDUnion.Parse(assetName) };
        }
    }
}
