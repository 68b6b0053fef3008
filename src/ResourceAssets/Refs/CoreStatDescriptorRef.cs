using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CoreStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class CoreStatDescriptorRef : TypedAssetRef<CoreStatDescriptor>
    {
    }
}
