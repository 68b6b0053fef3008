/*
 * Serializable definition that pairs one Emote with context info set in the inspector, and exposes
 * both through the presentable-asset interface.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using ResourceAssets;
using UnityEngine;

[System.Serializable]
public partial class EmoteDef : ResourceAssets.ResourceAssetDef<Emote>, ResourceAssets.IPresentableResourceAsset
{
    [SerializeField] public global::Client.Player.Interactions.ContextInfo contextInfo;

    /// <summary>
    /// Always false, so this def never claims the first display slot.
    /// </summary>
    public bool DisplayAsFirstItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => false;
    }

    public IResourceAssetContextInfo ContextInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => contextInfo;
        // The cast throws InvalidCastException for any other IResourceAssetContextInfo type; null
        // is stored as null.
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => contextInfo = (ContextInfo)value;
    }
}
