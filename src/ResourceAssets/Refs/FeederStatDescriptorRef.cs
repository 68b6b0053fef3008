using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to FeederStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class FeederStatDescriptorRef : TypedAssetRef<FeederStatDescriptor>
    {
    }
}
