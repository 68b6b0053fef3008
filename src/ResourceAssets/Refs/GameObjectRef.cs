using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to GameObject asset by its id.
    /// </summary>
    [Serializable]
    public class GameObjectRef : TypedAssetRef<UnityEngine.GameObject>
    {
    }
}
