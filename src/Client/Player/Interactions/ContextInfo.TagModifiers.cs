using System.Collections.Generic;
using Gameplay.Tags;
using UnityEngine;

namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The tags the body text names, with what each changes; the codex writes them out in
        /// place of their placeholders.
        /// </summary>
        [SerializeField] public List<TagModifier> TagModifiers = new List<TagModifier>();
    }
}
