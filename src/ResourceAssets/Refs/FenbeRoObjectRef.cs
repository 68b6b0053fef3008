using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to FenbeRoObject asset by its id.
    /// </summary>
    [Serializable]
    public partial class FenbeRoObjectRef : TypedAssetRef<UnityEngine.GameObject>
    {
    }
}
