using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to HelmetCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public partial class HelmetCosmeticRef : TypedAssetRef<HelmetCosmetic>
    {
    }
}
