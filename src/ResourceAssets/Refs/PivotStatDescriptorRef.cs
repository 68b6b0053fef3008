using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to PivotStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class PivotStatDescriptorRef : TypedAssetRef<PivotStatDescriptor>
    {
    }
}
