using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class SpawnerUnitEntry
    {
        /// <summary>
        /// How many units one spawn of this entry makes: x is the least, y the most (both included).
        /// </summary>
        public Vector2Int spawnUnitCountRange = new Vector2Int(1, 1);
    }
}
