using System;

namespace ResourceAssets
{
    /// <summary>
    /// A flashlight cosmetic listed in the PlayerFlashlightContainer.
    /// </summary>
    [Serializable]
    public class PlayerFlashlightDef : CosmeticsResourceAssetDef<PlayerFlashlight>
    {
    }
}
