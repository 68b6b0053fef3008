using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to HelmetCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public class HelmetCosmeticRef : TypedAssetRef<HelmetCosmetic>
    {
    }
}
