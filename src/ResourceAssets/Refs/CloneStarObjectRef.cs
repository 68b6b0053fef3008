using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CloneStarObject asset by its id.
    /// </summary>
    [Serializable]
    public class CloneStarObjectRef : ResourceAssetRef<CloneStarObjectContainer, SYSALIN.AbstractCloneStarObject, CloneStarObjectDef>
    {
        public SYSALIN.AbstractCloneStarObject CloneStarObject => Asset;

        /// <summary>
        /// A copy of the referred object's prefab under the parent; null while the reference
        /// resolves to none.
        /// </summary>
        public UnityEngine.GameObject CloneNow(UnityEngine.Transform parent)
        {
            SYSALIN.AbstractCloneStarObject prefab = Asset;
            return prefab == null ? null : UnityEngine.Object.Instantiate(prefab.gameObject, parent);
        }
    }
}
