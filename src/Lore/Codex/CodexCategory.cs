/*
 * A codex category asset that lists context info items, exposes them read-only, and holds an order
 * value for its tab. GetUnlockedEntries keeps only items that are CodexEntry instances and that
 * CodexHelper reports as unlocked, so other ContextInfo kinds in the list never appear in its
 * result.
 */
using System.Collections.Generic;
using Client.Player.Interactions;
using UnityEngine;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Lore.Codex
{
    [CreateAssetMenu(menuName = "CG/ContextInfo/Codex/CodexCategory")]
    public class CodexCategory : ContextInfo
    {
        [SerializeField] public List<ContextInfo> codexItems = new List<ContextInfo>();
        /// <summary>
        /// AsReadOnly wraps the list instead of copying it, so callers see later edits but cannot
        /// make their own.
        /// </summary>
        public ReadOnlyCollection<ContextInfo> CodexItems => codexItems.AsReadOnly();

        /// <summary>
        /// Place among the codex's main tabs, lowest first.
        /// </summary>
        [SerializeField] public int order;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReadOnlyCollection<ContextInfo> GetUnlockedEntries() => codexItems.FindAll(item => item is CodexEntry entry && CodexHelper.IsUnlocked(entry)).AsReadOnly();
    }
}
