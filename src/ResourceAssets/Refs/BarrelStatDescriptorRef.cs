using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to BarrelStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class BarrelStatDescriptorRef : TypedAssetRef<BarrelStatDescriptor>
    {
    }
}
