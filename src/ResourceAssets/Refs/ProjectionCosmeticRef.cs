using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ProjectionCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public class ProjectionCosmeticRef : TypedAssetRef<SYSALIN.Client.PlayerData.ProjectionCosmetic>
    {
    }
}
