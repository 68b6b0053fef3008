using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to SuitCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public partial class SuitCosmeticRef : TypedAssetRef<SuitCosmetic>
    {
    }
}
