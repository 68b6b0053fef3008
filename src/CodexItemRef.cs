/*
 * Serializable resource reference typed over codex container, entry and item, plus a display name.
 */
using Lore.Codex;
using ResourceAssets;
using UnityEngine;

[System.Serializable]
public class CodexItemRef : ResourceAssetRef<CodexContainer, CodexEntry, CodexItem>
{
    public string DisplayName;
}
