using UnityEngine;

namespace Lore.Codex
{
    public partial class CodexEntry
    {
        /// <summary>
        /// The icon shown beside the entry in the codex list.
        /// </summary>
        public Sprite assetIcon => icon;
    }
}
