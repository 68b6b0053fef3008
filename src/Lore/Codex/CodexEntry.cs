using Client.Player.Interactions;
using Client.Player;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Lore.Codex
{
    /// <summary>
    /// A single codex entry. All of its data comes from ContextInfo.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/ContextInfo/Codex/CodexEntry")]
    public partial class CodexEntry : ContextInfo
    {
    }
}
