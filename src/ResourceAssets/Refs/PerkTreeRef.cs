using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to PerkTree asset by its id.
    /// </summary>
    [Serializable]
    public class PerkTreeRef : ResourceAssetRef<PerkTreeContainer, Gameplay.Perks.PerkTree, PerkTreeDef>
    {
    }
}
