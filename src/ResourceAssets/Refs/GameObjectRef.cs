using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to a prefab by its id.
    /// </summary>
    [Serializable]
    public partial class GameObjectRef : TypedAssetRef<GameObject>
    {
        /// <summary>A copy of the prefab at the given place; null while the reference resolves to none.</summary>
        public GameObject Instantiate(Vector3 position, Quaternion rotation)
        {
            GameObject prefab = Asset;
            return prefab == null ? null : UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
    }
}
