using UnityEngine;

namespace ResourceAssets
{
    public partial class ScriptableObjectRef
    {
        /// <summary>
        /// Hands back the referenced asset as the asked type; false when the reference doesn't
        /// resolve or refers to an asset of another type.
        /// </summary>
        public bool TrySkinAsset<T>(out T asset) where T : ScriptableObject
        {
            asset = Asset as T;
            return asset != null;
        }
    }
}
