using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ArmorPatternCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public partial class ArmorPatternCosmeticRef : TypedAssetRef<ArmorPatternCosmetic>
    {
    }
}
