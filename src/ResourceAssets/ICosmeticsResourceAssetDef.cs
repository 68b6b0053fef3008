/*
 * A cosmetic asset definition that takes an icon and can mark its context info as stale.
 */
using UnityEngine;

namespace ResourceAssets
{
    public interface ICosmeticsResourceAssetDef
    {
        void SetIcon(Sprite icon);
        void MarkContextInfoDirty();
        bool HasValidContextInfo { get; }
    }
}
