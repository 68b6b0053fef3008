using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Ids of project objects.
    /// </summary>
    public static class ResourceAssetExtensions
    {
        /// <summary>The id the object carries, or the one an enabled container lists it under; Empty if none.</summary>
        public static GUIDUnion GuidFromUnityObject(this Object obj)
        {
            return obj == null ? GUIDUnion.Empty : ResourceAssetContainerBase.FindGuid(obj);
        }
    }
}
