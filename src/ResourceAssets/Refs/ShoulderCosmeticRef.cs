using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ShoulderCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public class ShoulderCosmeticRef : TypedAssetRef<ShoulderCosmetic>
    {
    }
}
