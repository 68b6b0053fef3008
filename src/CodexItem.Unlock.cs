using UnityEngine;

public partial class CodexItem
{
    /// <summary>
    /// Entries unlocked from the start; they are not counted among the entries to unlock.
    /// </summary>
    [SerializeField] public bool InitialUnlock;

    /// <summary>
    /// The codex entry this item presents.
    /// </summary>
    public Lore.Codex.CodexEntry Context => resource;
}
