using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponFeeder asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponFeederRef : TypedAssetRef<UnityEngine.MonoBehaviour>
    {
    }
}
