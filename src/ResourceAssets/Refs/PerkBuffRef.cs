using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to PerkBuff asset by its id.
    /// </summary>
    [Serializable]
    public class PerkBuffRef : ResourceAssetRef<PerkBuffContainer, Gameplay.Perks.PerkBuff, PerkBuffDef>
    {
    }
}
