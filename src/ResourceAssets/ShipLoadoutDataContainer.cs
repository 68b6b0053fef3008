/*
 * Builds lists of ship loadouts from this container's defs. One method collects the loadout
 * context of every def that has an asset. The others test each def's ShipGuid against the
 * UnlockContainer fetched from ResourceSingleton and keep either the defs with no entry there or,
 * in one case, those with an entry. They differ only in what they collect: context info, the def
 * itself, or the GUID. Every call rescans Assets and returns a new list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.UI.MainMenu;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "ShipLoadoutDataContainer", menuName = "CG/Containers/ShipLoadoutDataContainer")]
    public class ShipLoadoutDataContainer : DefaultableResourceAssetContainer<ShipLoadoutDataContainer, ShipLoadoutData, ShipLoadoutDataDef>
    {
        public List<MonoBehaviourRef> Ships;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ShipLoadoutContextInfo> GetShipDefinitionList()
        {
            // Entries without an asset are left out.
            List<ShipLoadoutContextInfo> defs = new List<ShipLoadoutContextInfo>();

            for (int i = 0; i < Assets.Length; i++)
            {
                if (Assets[i].Asset != null)
                {
                    defs.Add(Assets[i].LoadoutContextInfo);
                }
            }

            return defs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ShipLoadoutContextInfo> GetUnlockedShipDefinitionList()
        {
            List<ShipLoadoutContextInfo> defs = new List<ShipLoadoutContextInfo>();

            // The unlock container is fetched from ResourceSingleton again on every call.
            IResourceAssetContainer container = ResourceSingleton.GetContainer<UnlockContainer>();

            for (int i = 0; i < Assets.Length; i++)
            {
                // A def is kept when its ShipGuid has no entry in the unlock container. Unlike
                // GetShipDefinitionList, this method does not check Assets[i].Asset.
                ResourceAssetContainerEntry entry = container.GetAssetFromGuid(Assets[i].ShipGuid);

                if (entry == null)
                {
                    defs.Add(Assets[i].LoadoutContextInfo);
                }
            }

            return defs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ShipLoadoutContextInfo> GetUnlockedShipContextInfosFromHighestRankPlayer()
        {
            List<ShipLoadoutContextInfo> defs = new List<ShipLoadoutContextInfo>();

            IResourceAssetContainer container = ResourceSingleton.GetContainer<UnlockContainer>();

            for (int i = 0; i < Assets.Length; i++)
            {
                // Same no-entry test as GetUnlockedShipDefinitionList; no rank is read anywhere in
                // this method.
                ResourceAssetContainerEntry entry = container.GetAssetFromGuid(Assets[i].ShipGuid);

                if (entry == null)
                {
                    defs.Add(Assets[i].LoadoutContextInfo);
                }
            }

            return defs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ShipLoadoutDataDef> GetUnlockedShipDefinitionsFromHighestRankPlayer()
        {
            List<ShipLoadoutDataDef> defs = new List<ShipLoadoutDataDef>();

            IResourceAssetContainer container = ResourceSingleton.GetContainer<UnlockContainer>();

            for (int i = 0; i < Assets.Length; i++)
            {
                // Collects the defs themselves, using the same no-entry test.
                ResourceAssetContainerEntry entry = container.GetAssetFromGuid(Assets[i].ShipGuid);

                if (entry == null)
                {
                    defs.Add(Assets[i]);
                }
            }

            return defs;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ShipLoadoutDataDef> GetLockedShipDefinitionsFromHighestRankPlayer()
        {
            List<ShipLoadoutDataDef> defs = new List<ShipLoadoutDataDef>();

            IResourceAssetContainer container = ResourceSingleton.GetContainer<UnlockContainer>();

            for (int i = 0; i < Assets.Length; i++)
            {
                ResourceAssetContainerEntry entry = container.GetAssetFromGuid(Assets[i].ShipGuid);

                // This is the inverse test: defs whose ship has an entry in the unlock container.
                // Together with the previous method it splits Assets into two disjoint lists; for
                // example, five defs with two registered ships give three and two.
                if (entry != null)
                {
                    defs.Add(Assets[i]);
                }
            }

            return defs;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<GUIDUnion> GetUnlockedShipGuidsFromHighestRankPlayer()
        {
            List<GUIDUnion> defs = new List<GUIDUnion>();

            IResourceAssetContainer container = ResourceSingleton.GetContainer<UnlockContainer>();

            for (int i = 0; i < Assets.Length; i++)
            {
                // Same no-entry test, collecting only the ship GUIDs.
                ResourceAssetContainerEntry entry = container.GetAssetFromGuid(Assets[i].ShipGuid);

                if (entry == null)
                {
                    defs.Add(Assets[i].ShipGuid);
                }
            }

            return defs;
        }
    }
}
