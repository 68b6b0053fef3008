using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to MagazineStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class MagazineStatDescriptorRef : TypedAssetRef<MagazineStatDescriptor>
    {
    }
}
