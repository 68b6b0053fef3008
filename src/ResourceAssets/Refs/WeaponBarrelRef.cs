using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponBarrel asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponBarrelRef : TypedAssetRef<UnityEngine.MonoBehaviour>
    {
    }
}
