using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ColorSchemeCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public class ColorSchemeCosmeticRef : TypedAssetRef<ColorSchemeCosmetic>
    {
    }
}
