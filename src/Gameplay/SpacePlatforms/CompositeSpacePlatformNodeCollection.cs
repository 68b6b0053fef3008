using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    [CreateAssetMenu(menuName = "SYSALIN/Composite Space Platform/NodeCollection")]
    public class CompositeSpacePlatformNodeCollection : SelfReferencingScriptableObject {
        [Serializable]
        public class NodeEntry {
            [CompositeSpacePlatformNodeRef]
            public MonoBehaviourRef Prefab;
            public int Weight;

            [SerializeReference]
            public List<ScenarioCriteria> InvalidationCriteria;
        }
        public List<NodeEntry> Entries;

        /// <summary>
        /// Picks an entry with probability weight/sum. Example: weights 1 and 3 give sum 4, so roll
        /// 0.5 picks the first and roll 2 picks the second. An empty list throws.
        /// </summary>
        public MonoBehaviourRef GetRandomNode(System.Random rnd) {
            var sum = Entries.Sum(e => e.Weight);
            var roll = (float)rnd.NextDouble() * sum;
            var curVal = 0f;
            foreach (var e in Entries) {
                curVal += e.Weight;
                if (roll <= curVal) return e.Prefab;
            }

            // Only reached when the sum is zero or negative and roll exceeds every running total.
            return Entries[0].Prefab;
        }
    }
}
