using UnityEngine;

namespace Lore.Codex
{
    public partial class CodexEntry
    {
        /// <summary>
        /// The game mode in which the entry can be unlocked; None where any mode will do.
        /// </summary>
        [SerializeField] public EGameModeOverride MinimalGameMode = EGameModeOverride.None;
    }
}
