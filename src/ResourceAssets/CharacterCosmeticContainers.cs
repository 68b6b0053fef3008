using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The player colour schemes, listed by id so that a scheme a player shows the room is found.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Containers/PlayerCustomization/ColorSchemeCosmeticContainer")]
    public class ColorSchemeCosmeticContainer :
        DefaultableResourceAssetContainer<ColorSchemeCosmeticContainer, ColorSchemeCosmetic, ColorSchemeCosmeticDef>, ICosmeticsContainer
    {
    }

    /// <summary>
    /// A colour scheme listed in the ColorSchemeCosmeticContainer.
    /// </summary>
    [Serializable]
    public class ColorSchemeCosmeticDef : CosmeticsResourceAssetDef<ColorSchemeCosmetic>
    {
    }

    /// <summary>
    /// The armour patterns, listed by id.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Containers/PlayerCustomization/ArmorPatternCosmeticContainer")]
    public class ArmorPatternCosmeticContainer :
        DefaultableResourceAssetContainer<ArmorPatternCosmeticContainer, ArmorPatternCosmetic, ArmorPatternCosmeticDef>, ICosmeticsContainer
    {
    }

    /// <summary>
    /// An armour pattern listed in the ArmorPatternCosmeticContainer.
    /// </summary>
    [Serializable]
    public class ArmorPatternCosmeticDef : CosmeticsResourceAssetDef<ArmorPatternCosmetic>
    {
    }

    /// <summary>
    /// The helmets, listed by id.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Containers/PlayerCustomization/HelmetCosmeticContainer")]
    public class HelmetCosmeticContainer :
        DefaultableResourceAssetContainer<HelmetCosmeticContainer, HelmetCosmetic, HelmetCosmeticDef>, ICosmeticsContainer
    {
    }

    /// <summary>
    /// A helmet listed in the HelmetCosmeticContainer.
    /// </summary>
    [Serializable]
    public class HelmetCosmeticDef : CosmeticsResourceAssetDef<HelmetCosmetic>
    {
    }
}
