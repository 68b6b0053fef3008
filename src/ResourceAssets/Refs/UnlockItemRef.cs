using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to UnlockItem asset by its id.
    /// </summary>
    [Serializable]
    public class UnlockItemRef : ResourceAssetRef<UnlockContainer, UnityEngine.Object, UnlockItemDef>
    {
    }
}
