using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to MonoBehaviour asset by its id.
    /// </summary>
    [Serializable]
    public class MonoBehaviourRef : TypedAssetRef<UnityEngine.MonoBehaviour>
    {
        public UnityEngine.MonoBehaviour Component => Asset;
    }
}
