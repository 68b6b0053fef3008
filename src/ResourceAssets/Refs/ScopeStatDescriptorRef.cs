using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ScopeStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class ScopeStatDescriptorRef : TypedAssetRef<ScopeStatDescriptor>
    {
    }
}
