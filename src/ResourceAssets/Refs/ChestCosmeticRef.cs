using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ChestCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public partial class ChestCosmeticRef : TypedAssetRef<ChestCosmetic>
    {
    }
}
