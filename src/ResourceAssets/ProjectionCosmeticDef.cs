using System;

namespace ResourceAssets
{
    /// <summary>
    /// A projection cosmetic listed in the ProjectionCosmeticContainer.
    /// </summary>
    [Serializable]
    public class ProjectionCosmeticDef : CosmeticsResourceAssetDef<SYSALIN.Client.PlayerData.ProjectionCosmetic>
    {
    }
}
