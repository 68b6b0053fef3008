using System;

namespace ResourceAssets
{
    /// <summary>
    /// A jetpack trail cosmetic.
    /// </summary>
    [Serializable]
    public class PlayerJetpackTrailDef : CosmeticsResourceAssetDef<PlayerJetpackTrail>
    {
    }
}
