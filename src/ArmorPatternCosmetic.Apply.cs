using UnityEngine;

public partial class ArmorPatternCosmetic
{
    public const string PATTERN_TEXTURE = "_PatternTex";
    public const string PATTERN_COLOR = "_PatternColor";

    /// <summary>
    /// Writes the pattern texture into the block, and its own color when it overrides the main one.
    /// </summary>
    public void Apply(MaterialPropertyBlock block)
    {
        if (PatternTexture != null)
            block.SetTexture(PATTERN_TEXTURE, PatternTexture);
        if (OverrideMainColor)
            block.SetColor(PATTERN_COLOR, MainColorOverride);
    }
}
