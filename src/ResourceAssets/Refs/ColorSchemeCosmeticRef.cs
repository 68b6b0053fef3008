using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ColorSchemeCosmetic asset by its id.
    /// </summary>
    [Serializable]
    public partial class ColorSchemeCosmeticRef : TypedAssetRef<ColorSchemeCosmetic>
    {
    }
}
