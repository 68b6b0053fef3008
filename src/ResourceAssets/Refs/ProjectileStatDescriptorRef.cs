using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ProjectileStatDescriptor asset by its id.
    /// </summary>
    [Serializable]
    public class ProjectileStatDescriptorRef : TypedAssetRef<ProjectileStatDescriptor>
    {
    }
}
