using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ProjectionColorCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public class ProjectionColorCosmeticRef : TypedAssetRef<ProjectionColorCosmetic>
    {
    }
}
