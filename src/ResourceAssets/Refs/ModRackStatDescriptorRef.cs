using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ModRackStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class ModRackStatDescriptorRef : TypedAssetRef<ModRackStatDescriptor>
    {
    }
}
