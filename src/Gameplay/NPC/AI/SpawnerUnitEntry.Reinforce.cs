using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class SpawnerUnitEntry
    {
        /// <summary>
        /// Offsets from the caller, in its local space, where reinforcements arrive first.
        /// </summary>
        public List<Vector3> PredefinedArrivalSpots = new List<Vector3>();

        /// <summary>
        /// How many units one reinforcement of this entry brings.
        /// </summary>
        public int AmountsToSpawn = 1;

        /// <summary>
        /// How many live units of this entry a reinforcer keeps up.
        /// </summary>
        public int TargetCount = 1;

        /// <summary>
        /// The object this entry spawns: its prefab, else the first object of its group.
        /// </summary>
        public CloneStarObjectRef Identifier => ObjectRef ?? Group?.guid;

        /// <summary>
        /// True for an entry that is set.
        /// </summary>
        public static implicit operator bool(SpawnerUnitEntry entry) => !ReferenceEquals(entry, null);
    }
}
