using ResourceAssets;
using SYSALIN.Space;
using SYSALIN.Game.Scenarios;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// Puts loot items into space as objects players can collect.
    /// </summary>
    public class LootController
    {
        public static LootController Instance { get; } = new LootController();

        /// <summary>
        /// Spawns the item's object at the position in the sector, or in the current sector when
        /// none is given; null when the item names no object or there is no sector.
        /// </summary>
        public OrbitObject SpawnCollectableObject(GameSessionSector sector, CraftableItemRef item, Vector3 position)
        {
            if (item == null || item.IsNoneOrNull)
            {
                return null;
            }

            sector ??= GameSessionSectorManager.Instance != null ? GameSessionSectorManager.Instance.CurrentSector : null;
            return sector != null ? sector.SpawnCompoundAtPosition(item.GUID, position, Quaternion.identity, false) : null;
        }
    }
}
