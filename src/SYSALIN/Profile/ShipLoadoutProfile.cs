/*
 * Tracks a ship loadout as a GUID list plus typed lists of carryables and composite weapons.
 * Adding records the GUID once and files the asset by its type; removing undoes both. Each change
 * raises the matching collection event with a null sender.
 */
using System;
using System.Collections.Generic;
using Gameplay.CompositeWeapons;
using ResourceAssets;
using SYSALIN.Objects;

namespace SYSALIN.Profile
{
    /// <summary>
    /// A saved ship loadout: the carryables and composite weapons the ship starts with, kept by
    /// asset GUID.
    /// </summary>
    [Serializable]
    public class ShipLoadoutProfile : IShipLoadoutProfile
    {
        public readonly List<CarryableObject> carryables = new List<CarryableObject>();
        public readonly List<CompositeWeaponData> weapons = new List<CompositeWeaponData>();
        public readonly List<GUIDUnion> items = new List<GUIDUnion>();

        public ShipLoadoutProfile(ShipLoadoutDescription description)
        {
            Description = description;
        }

        public IReadOnlyList<CarryableObject> CarryableLoadout => carryables;
        public IReadOnlyList<CompositeWeaponData> WeaponLoadout => weapons;
        public ShipLoadoutDescription Description { get; }
        public CollectionEvents Events { get; } = new CollectionEvents();

        public void AddToLoadout(IResourceAsset item)
        {
            // A GUID that is already present is ignored, so an asset enters the loadout only once.
            if (item == null || items.Contains(item.AssetGuid))
                return;
            items.Add(item.AssetGuid);
            // Assets of any other type are kept only by their GUID.
            if (item.Asset is CarryableObject carryable)
                carryables.Add(carryable);
            else if (item.Asset is CompositeWeaponData weapon)
                weapons.Add(weapon);
            Events.OnAdded?.Invoke(null, item.AssetGuid);
        }

        public void RemoveFromLoadout(IResourceAsset item)
        {
            if (item == null)
                return;
            // The typed lists drop the asset first; the event fires only if the GUID was actually
            // in the list.
            if (item.Asset is CarryableObject carryable)
                carryables.Remove(carryable);
            else if (item.Asset is CompositeWeaponData weapon)
                weapons.Remove(weapon);
            RemoveFromLoadout(item.AssetGuid);
        }

        public void RemoveFromLoadout(GUIDUnion item)
        {
            // This overload changes only the GUID list, not the carryable or weapon lists.
            if (items.Remove(item))
                Events.OnRemoved?.Invoke(null, item);
        }

        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            // Returns the live list itself, whatever persistentOnly is.
            return items;
        }

        public void RemoveItem(GUIDUnion item)
        {
            RemoveFromLoadout(item);
        }
    }
}
