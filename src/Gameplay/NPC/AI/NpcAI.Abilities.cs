using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The object holding the AI's ability components; when none is assigned, the AI's own.
        /// </summary>
        [SerializeField]
        public Transform abilitiesRoot;

        /// <summary>
        /// Where the ability effects look up the abilities they follow.
        /// </summary>
        public Transform Abilities => abilitiesRoot != null ? abilitiesRoot : transform;
    }
}
