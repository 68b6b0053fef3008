using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ShoulderCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public partial class ShoulderCosmeticRef : TypedAssetRef<ShoulderCosmetic>
    {
    }
}
