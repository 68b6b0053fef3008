using SYSALIN;

namespace Gameplay.NPC.AI
{
    public partial class SpawnerUnitEntry
    {
        /// <summary>
        /// Single-object entries spawn from the pool one instance per position; group entries
        /// spawn their group.
        /// </summary>
        public bool UsePooling => SpawnType != SpawnerUnitSpawnType.Group;

        /// <summary>
        /// The prefab this entry spawns, used as its pool key.
        /// </summary>
        public AbstractCloneStarObject SpawnPrefabId => ObjectRef?.CloneStarObject;

        /// <summary>
        /// The group this entry spawns, used as its pool key.
        /// </summary>
        public SpawnerEntryGroup groupId => Group;
    }
}
