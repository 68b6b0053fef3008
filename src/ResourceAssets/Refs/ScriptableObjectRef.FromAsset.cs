using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// ScriptableObjectRef made from the asset it refers to.
    /// </summary>
    public partial class ScriptableObjectRef
    {
        public ScriptableObjectRef()
        {
        }

        /// <summary>
        /// A reference to <paramref name="asset"/> by its own id; unassigned when it carries none.
        /// </summary>
        public ScriptableObjectRef(ScriptableObject asset)
        {
            if (asset is ISelfReferencingResourceAsset selfReferencing)
            {
                GUID = selfReferencing.ContainerGuid;
            }
            else if (asset is IResourceAsset resourceAsset)
            {
                GUID = resourceAsset.AssetGuid;
            }
        }
    }
}
