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
            Spawner = spawner;
            RootNode?.Initialize(this);
        }
        
        /// <summary>
        /// Runtime back-reference only; marked non-serialized so saving the asset does not try to
        /// store the spawner.
        /// </summary>
        [System.NonSerialized]
        public Spawner Spawner;

        /// <summary>
        /// How many jumps the session has made; the jump nodes branch on it.
        /// </summary>
        [System.NonSerialized]
        public int ActiveJump;

        /// <summary>
        /// The entry the tree picked, as the spawner spawns it.
        /// </summary>
        public struct TreePick
        {
            public SpawnerUnitEntry UnitEntry;
        }

        private Dictionary<string, INode> _decisionNodes;

        private readonly Dictionary<NodeUnitEntry, SpawnerUnitEntry> _spawnerEntries = new Dictionary<NodeUnitEntry, SpawnerUnitEntry>();

        /// <summary>
        /// The nodes of the tree under the names of the fields that hold them; the first node met
        /// under a name keeps it.
        /// </summary>
        public Dictionary<string, INode> decisionNodes
        {
            get
            {
                if (_decisionNodes == null)
                {
                    _decisionNodes = new Dictionary<string, INode>();
                    CollectNodes(RootNode, new HashSet<INode>());
                }

                return _decisionNodes;
            }
        }

        /// <summary>
        /// Walks the tree from its root to the entry to spawn now; an empty pick when the tree
        /// leads nowhere.
        /// </summary>
        public TreePick PickOneTree()
        {
            NodeUnitEntry node = RootNode?.EvaluateNode();
            if (node == null)
            {
                return default;
            }

            if (!_spawnerEntries.TryGetValue(node, out SpawnerUnitEntry entry))
            {
                entry = new SpawnerUnitEntry
                {
                    SpawnType = node.SpawnType,
                    ObjectRef = node.ObjectRef,
                    Group = node.Group
                };
                _spawnerEntries[node] = entry;
            }

            return new TreePick { UnitEntry = entry };
        }

        private void CollectNodes(INode node, HashSet<INode> visited)
        {
            if (node == null || !visited.Add(node))
            {
                return;
            }

            foreach (System.Reflection.FieldInfo field in node.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                if (typeof(INode).IsAssignableFrom(field.FieldType) && field.GetValue(node) is INode child)
                {
                    if (!_decisionNodes.ContainsKey(field.Name))
                    {
                        _decisionNodes[field.Name] = child;
                    }

                    CollectNodes(child, visited);
                }
            }
        }
    }
}
