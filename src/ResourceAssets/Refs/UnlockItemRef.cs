using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to UnlockItem asset by its id.
    /// </summary>
    [Serializable]
    public class UnlockItemRef : ResourceAssetRef<UnlockContainer, UnityEngine.Object, UnlockItemDef>
    {
        /// <summary>The rarity of the referred item; Common while it resolves to none.</summary>
        public SYSALIN.Ship.Object.RarityType Rarity => Def != null ? Def.rarity : SYSALIN.Ship.Object.RarityType.Common;

        /// <summary>The server-side axiom the item carries; null for ordinary rewards.</summary>
        public UnityEngine.Object Axiom => Def?.axiom;
    }
}
