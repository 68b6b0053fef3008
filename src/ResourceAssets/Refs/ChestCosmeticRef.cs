using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ChestCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public class ChestCosmeticRef : TypedAssetRef<ChestCosmetic>
    {
    }
}
