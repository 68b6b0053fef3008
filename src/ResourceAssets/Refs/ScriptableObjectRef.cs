using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ScriptableObject asset by its id.
    /// </summary>
    [Serializable]
    public class ScriptableObjectRef : TypedAssetRef<UnityEngine.ScriptableObject>
    {
    }
}
