using System.Collections.Generic;
using System.Linq;

namespace Lore.Codex
{
    /// <summary>
    /// The codex as the player has it: which entries are unlocked and which of those were seen,
    /// and the entries of a category in the order the category lists them (or by name).
    /// </summary>
    public static class CodexHelper
    {
        private static readonly HashSet<CodexEntry> _unlocked = new HashSet<CodexEntry>();
        private static readonly HashSet<CodexEntry> _seen = new HashSet<CodexEntry>();

        public static void Unlock(CodexEntry entry)
        {
            _unlocked.Add(entry);
        }

        public static bool IsUnlocked(CodexEntry entry) => _unlocked.Contains(entry);

        public static void MarkSeen(CodexEntry entry)
        {
            _seen.Add(entry);
        }

        public static List<CodexEntry> GetEntriesForCategory(CodexCategory category, bool only_unlocked, bool order_shown)
        {
            if (category == null)
            {
                return new List<CodexEntry>();
            }

            IEnumerable<CodexEntry> entries = category.codexItems.OfType<CodexEntry>();
            if (only_unlocked)
            {
                entries = entries.Where(IsUnlocked);
            }

            if (!order_shown)
            {
                entries = entries.OrderBy(entry => entry.name);
            }

            return entries.ToList();
        }

        /// <summary>
        /// How many unlocked entries of the category the player has not looked at yet.
        /// </summary>
        public static int GetUnseenCountByCategory(CodexCategory category)
        {
            return GetEntriesForCategory(category, true, true).Count(entry => !_seen.Contains(entry));
        }
    }
}
