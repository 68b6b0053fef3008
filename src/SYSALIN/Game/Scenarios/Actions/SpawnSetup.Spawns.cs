using System;
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// What a spawn setup spawns: its entries (an object, how many, where), how they are
    /// distributed and scattered, and whether spawned objects keep their prefab names.
    /// </summary>
    public partial class SpawnSetup
    {
        /// <summary>
        /// The object an entry spawns.
        /// </summary>
        [Serializable]
        public class SpawnRef
        {
            public CloneStarObjectRef objectRef;

            public SpawnRef(CloneStarObjectRef objectRef)
            {
                this.objectRef = objectRef;
            }

            public bool IsValidRef()
            {
                return objectRef != null && objectRef.IsValidRef;
            }

            public CloneStarObjectRef GetRef()
            {
                return objectRef;
            }
        }

        /// <summary>
        /// One entry: the object, how many copies, and its authored position.
        /// </summary>
        [Serializable]
        public class Spawn
        {
            public SpawnRef spawnReference;
            public int amount = 1;
            public Vector3 position;

            public Spawn(SpawnReference reference)
            {
                spawnReference = new SpawnRef(reference.objectRef);
            }

            public Spawn(CloneStarObjectRef objectRef, int amount)
            {
                spawnReference = new SpawnRef(objectRef);
                this.amount = amount;
            }

            public Spawn(CsObjectGroup.CsSpawnGroup spawnGroup, int amount)
            {
                spawnReference = new SpawnRef(spawnGroup.objectRef);
                this.amount = amount;
            }
        }

        public List<Spawn> spawns = new List<Spawn>();
        public DistributionSettings distributionSettings = DistributionSettings.Default;
        public float spawnScatterRadius;
        public bool keepOriginalNames;

        /// <summary>
        /// The inner and outer radius of the area the objects are spawned in.
        /// </summary>
        public Vector2 Radii;

        /// <summary>
        /// All copies of all entries together.
        /// </summary>
        public int totalAmount => spawns.Sum(s => Mathf.Max(0, s.amount));
    }
}
