using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponStatDescriptorRef : TypedAssetRef<WeaponStatDescriptor>
    {
    }
}
