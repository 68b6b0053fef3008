using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to NpcProjectile asset by its id.
    /// </summary>
    [Serializable]
    public class NpcProjectileRef : TypedAssetRef<UnityEngine.MonoBehaviour>
    {
    }
}
