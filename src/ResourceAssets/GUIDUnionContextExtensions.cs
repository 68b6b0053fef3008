using Client.Player.Interactions;

namespace ResourceAssets
{
    /// <summary>
    /// What the containers hold for an id: its def and its context info.
    /// </summary>
    public static class GUIDUnionContextExtensions
    {
        /// <summary>The def listed under the tag id; null if none.</summary>
        public static IResourceAsset GetTaggedAsset(this GUIDUnion guid, GUIDUnion tag)
        {
            return GUIDUnion.GetAssetFromGUID(tag);
        }

        /// <summary>The context info of the asset with this id; null if it has none.</summary>
        public static ContextInfo GetContextInfo(this GUIDUnion guid)
        {
            return new ResourceAssetRef(guid).GetContextInfo() as ContextInfo;
        }
    }
}
