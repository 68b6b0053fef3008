using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Where enemy NPCs come in: a shared pseudo-random seed, so every client that starts from the
    /// same seed picks the same spawn corners.
    /// </summary>
    public static class EnemyNPCManager
    {
        /// <summary>
        /// The seed callers copy and step through GetRandomCornerSpawnPosition.
        /// </summary>
        public static int pseudoRandom;

        /// <summary>
        /// One of the corners, picked by stepping the seed once (a linear congruential step);
        /// Vector3.zero when there are none.
        /// </summary>
        public static Vector3 GetRandomCornerSpawnPosition(List<Vector3> corners, ref int seed)
        {
            if (corners == null || corners.Count == 0)
            {
                return Vector3.zero;
            }
            seed = unchecked(seed * 1103515245 + 12345);
            int index = (seed & int.MaxValue) % corners.Count;
            return corners[index];
        }
    }
}
