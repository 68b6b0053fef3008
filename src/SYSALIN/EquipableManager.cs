using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Constructs equipable items (weapons, wearables, carryables, constructables) in the world
    /// from their definitions, and deconstructs them again; keeps the ids of what it constructed.
    /// </summary>
    public static class EquipableManager
    {
        private static readonly Dictionary<GUIDUnion, UnityEngine.Object> Constructed = new Dictionary<GUIDUnion, UnityEngine.Object>();
        private static readonly List<GUIDUnion> ConstructedOrder = new List<GUIDUnion>();
        private static readonly List<GUIDUnion> ConstructedWeapons = new List<GUIDUnion>();

        public static void ConstructWeapon(GUIDUnion guid)
        {
            if (Construct(guid) && !ConstructedWeapons.Contains(guid))
            {
                ConstructedWeapons.Add(guid);
            }
        }

        public static void ConstructWearableItem(GUIDUnion guid)
        {
            Construct(guid);
        }

        public static void ConstructCarryable(GUIDUnion guid)
        {
            Construct(guid);
        }

        /// <summary>
        /// Deconstructs the item if it stands, then constructs it anew.
        /// </summary>
        public static void FullReconstruct(GUIDUnion guid)
        {
            DeconstructItem(guid);
            Construct(guid);
        }

        /// <summary>
        /// The ids of every constructed item, in the order they were constructed; a copy, so the
        /// caller may deconstruct while walking it.
        /// </summary>
        public static List<GUIDUnion> GetConstructedEquipablesConstructables()
        {
            return new List<GUIDUnion>(ConstructedOrder);
        }

        /// <summary>
        /// The ids of the constructed weapons; a copy, as above.
        /// </summary>
        public static List<GUIDUnion> GetConstructedWeaponComponentsConstructables()
        {
            return new List<GUIDUnion>(ConstructedWeapons);
        }

        /// <summary>
        /// Destroys the constructed item and forgets it.
        /// </summary>
        public static void DeconstructItem(GUIDUnion guid)
        {
            if (Constructed.TryGetValue(guid, out var instance) && instance != null)
            {
                UnityEngine.Object.Destroy(instance is Component component ? component.gameObject : instance);
            }
            Constructed.Remove(guid);
            ConstructedOrder.Remove(guid);
            ConstructedWeapons.Remove(guid);
        }

        /// <summary>
        /// Instantiates the definition's asset once; false when no loaded definition has the id or
        /// it stands already.
        /// </summary>
        private static bool Construct(GUIDUnion guid)
        {
            if (Constructed.ContainsKey(guid))
            {
                return false;
            }

            UnityEngine.Object asset = GUIDUnion.GetAssetFromGUID(guid)?.Asset;
            if (asset == null)
            {
                Debug.LogWarning($"Nothing to construct for {guid.DebugName}.");
                return false;
            }

            Constructed[guid] = UnityEngine.Object.Instantiate(asset);
            ConstructedOrder.Add(guid);
            return true;
        }
    }
}
