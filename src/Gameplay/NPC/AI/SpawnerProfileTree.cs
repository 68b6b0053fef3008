using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Serialized with its owning spawner; the tags and root decision node come from data, while
    /// the spawner link is set at runtime.
    /// </summary>
    [System.Serializable]
    public class SpawnerProfileTree
    {
        [CsTagRef] public List<ScriptableObjectRef> TreeTags;
        [SerializeReference] public SpawnerDecisionNode RootNode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize( Spawner spawner )
        {
        }
        
        /// <summary>
        /// Runtime back-reference only; marked non-serialized so saving the asset does not try to
        /// store the spawner.
        /// </summary>
        [System.NonSerialized]
        public Spawner Spawner;
    }
}
