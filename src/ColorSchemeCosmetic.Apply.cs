/*
 * Copies the cosmetic's primary, secondary and tertiary colors into a MaterialPropertyBlock under
 * the three shader property names below, so a renderer given that block shows the scheme.
 */
using UnityEngine;

public partial class ColorSchemeCosmetic
{
    public const string PRIMARY_COLOR = "_PrimaryColor";
    public const string SECONDARY_COLOR = "_SecondaryColor";
    public const string TERTIARY_COLOR = "_TertiaryColor";

    /// <summary>
    /// Writes the three colors into the block.
    /// </summary>
    public void Apply(MaterialPropertyBlock block)
    {
        block.SetColor(PRIMARY_COLOR, primary);
        block.SetColor(SECONDARY_COLOR, secondary);
        block.SetColor(TERTIARY_COLOR, tertiary);
    }
}
