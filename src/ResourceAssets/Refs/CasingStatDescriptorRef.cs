using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CasingStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class CasingStatDescriptorRef : TypedAssetRef<CasingStatDescriptor>
    {
    }
}
