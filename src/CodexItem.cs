/*
 * Codex def whose context info is the CodexEntry resource itself, not a separate field.
 */
using ResourceAssets;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public partial class CodexItem : ResourceAssets.ResourceAssetDef<Lore.Codex.CodexEntry>, ResourceAssets.IPresentableResourceAsset
{
    public bool DisplayAsFirstItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => false;
    }

    public IResourceAssetContextInfo ContextInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => resource;
        // The as cast yields null for a value that is not a CodexEntry, so such an assignment
        // clears the resource instead of throwing.
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => resource = value as global::Lore.Codex.CodexEntry;
    }
}
