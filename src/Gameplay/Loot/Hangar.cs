using SYSALIN.Game.Scenarios;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// The scene's hangar: it spawns the loot items the droppers hand it into the sector, and
    /// counts them against the session's loot resource limit.
    /// </summary>
    public class Hangar : MonoBehaviour
    {
        public static Hangar Instance { get; private set; }

        public static bool TryGet(out Hangar hangar)
        {
            hangar = Instance;
            return hangar != null;
        }

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Spawns the item where its spawn says; lootable is the record that tells who may loot it.
        /// False when nothing was spawned.
        /// </summary>
        public bool RequestSpawnLootFromChest(SpawnedLootItem item, SpawnedLootItem lootable)
        {
            if (item == null || item.Guid == default)
            {
                return false;
            }

            OrbitObject spawned = SpawnUtils.SpawnCarryable(item.Guid, item.Position, item.Rotation);
            if (spawned == null)
            {
                return false;
            }

            item.Spawned = spawned;
            if (lootable != null && lootable != item)
            {
                lootable.Spawned = spawned;
            }

            if (GameSession.Instance != null)
            {
                GameSession.Instance.LootResourcesSpawned++;
            }

            return true;
        }
    }
}
