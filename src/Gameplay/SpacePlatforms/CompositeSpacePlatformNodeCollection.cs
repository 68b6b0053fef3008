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
        /// Picks an entry with probability weight/sum. Example: weights 1 and 3 give sum 4, so val
        /// 0.5 picks the first and val 2 picks the second. An empty list throws.
        /// </summary>
        public MonoBehaviourRef GetRandomNode(System.Random rnd) {
            var sum = Entries.Sum(e => e.Weight);
            var val = (float)rnd.NextDouble() * sum;
            var curVal = 0f;
            foreach (var e in Entries) {
                curVal += e.Weight;
                if (val <= curVal) return e.Prefab;
            }

            // Only reached when the sum is zero or negative and val exceeds every running total.
            return Entries[0].Prefab;
        }
    }
}
