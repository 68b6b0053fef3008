using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// Builds loot spawns from item assets: where and how an item is to appear, before the hangar
    /// spawns it.
    /// </summary>
    public static class ItemUtils
    {
        /// <summary>
        /// A spawn of the asset at the origin's world position (the world origin without one).
        /// </summary>
        public static SpawnedLootItem GenerateSpawnFromAssetWorldPosition(GUIDUnion asset, Quaternion rotation, OrbitObject origin,
            SpaceLootableResourceData resourceData = null, bool networked = true)
        {
            return new SpawnedLootItem(asset, null, origin != null ? origin.transform.position : Vector3.zero, rotation, origin,
                resourceData ?? SpaceLootableResourceData.Default, networked);
        }

        /// <summary>
        /// A craftable item to spawn at a world position of its own, with no origin object.
        /// </summary>
        public static SpawnedLootItem GenerateSpawnFromAssetWorldPosition(CraftableItemRef item, Quaternion rotation, Vector3 worldPosition,
            SpaceLootableResourceData resourceData = null, bool networked = true)
        {
            return new SpawnedLootItem(item != null ? item.guid : default, item, worldPosition, rotation, null,
                resourceData ?? SpaceLootableResourceData.Default, networked);
        }

        /// <summary>
        /// The same for a craftable item.
        /// </summary>
        public static SpawnedLootItem GenerateSpawnFromAssetWorldPosition(CraftableItemRef item, Quaternion rotation, OrbitObject origin,
            SpaceLootableResourceData resourceData = null, bool networked = true)
        {
            return new SpawnedLootItem(item != null ? item.guid : default, item, origin != null ? origin.transform.position : Vector3.zero,
                rotation, origin, resourceData ?? SpaceLootableResourceData.Default, networked);
        }
    }

    /// <summary>
    /// One loot item to spawn: its asset, place and resource data, whether it is lootable and which
    /// players (actor numbers) observe it. Spawned holds the object once the hangar made it.
    /// </summary>
    public class SpawnedLootItem
    {
        public readonly GUIDUnion Guid;
        public readonly CraftableItemRef ItemRef;
        public readonly Vector3 Position;
        public readonly Quaternion Rotation;
        public readonly OrbitObject Origin;
        public readonly SpaceLootableResourceData ResourceData;
        public readonly bool Networked;

        public bool IsLootable;
        public bool IsLootableOnSpawn;
        public readonly List<int> Observers = new List<int>();
        public OrbitObject Spawned;

        public SpawnedLootItem(GUIDUnion guid, CraftableItemRef itemRef, Vector3 position, Quaternion rotation, OrbitObject origin,
            SpaceLootableResourceData resourceData, bool networked)
        {
            Guid = guid;
            ItemRef = itemRef;
            Position = position;
            Rotation = rotation;
            Origin = origin;
            ResourceData = resourceData;
            Networked = networked;
        }

        /// <summary>
        /// Marks the item lootable; onSpawn makes it lootable as soon as it appears.
        /// </summary>
        public void AddLootable(bool onSpawn)
        {
            IsLootable = true;
            IsLootableOnSpawn = onSpawn;
        }

        /// <summary>
        /// Lets the player with this actor number see and loot the item.
        /// </summary>
        public void RegisterObserver(int actorNumber)
        {
            if (!Observers.Contains(actorNumber))
            {
                Observers.Add(actorNumber);
            }
        }
    }

    /// <summary>
    /// The resource a spawned lootable carries (an amount of its asset's resource).
    /// </summary>
    public class SpaceLootableResourceData
    {
        /// <summary>
        /// One unit of the asset's own resource.
        /// </summary>
        public static readonly SpaceLootableResourceData Default = new SpaceLootableResourceData(1);

        public readonly int Amount;

        public SpaceLootableResourceData(int amount)
        {
            Amount = amount;
        }
    }
}
