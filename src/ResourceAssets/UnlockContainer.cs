/*
 * Holds one UnlockItemDef per unlockable asset and answers queries over them. It reports which
 * items belong to another container, which use a given unlock criterion, which fall in a rank
 * range or unlock at a given rank, and the per-GUID unlock state, rarity and achievement rewards.
 * Category queries first pick the defs whose GUID the other container holds, then
 * UnlockableSublist filters them by criterion and rank. TryRegisterAsset extends the base
 * registration by initialising the new def and its UnlockOptions. Every query scans Assets
 * linearly and builds a new list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Client.UserData;
using SYSALIN.Ship.Object;
using SYSALIN.ZalvaNor.Logger;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "UnlockContainer", menuName = "CG/Containers/UnlockContainer")]
    public class UnlockContainer : ResourceAssetContainer<UnlockContainer, UnityEngine.Object, UnlockItemDef>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> GetItemsInCategory(IResourceAssetContainer container)
        {
            // A null container gives an empty list rather than every item.
            if (container == null)
            {
                return new List<UnlockItemDef>();
            }

            List<UnlockItemDef> itemList = new List<UnlockItemDef>();

            for (int i = 0; i < Assets.Length; i++)
            {
                // Membership is decided only by GUID, through the other container's
                // HasAssetWithGuid.
                if (container.HasAssetWithGuid(Assets[i].GUID) == false)
                {
                    continue;
                }

                itemList.Add(Assets[i]);
            }

            return itemList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> GetUnlocksInCategory(IResourceAssetContainer container, int fromRank,
            int toRank,
            UnlockCriteriaType unlockType, bool includeAlwaysCriteriaType = false)
        {
            // Example: items with criteria matching unlockType and RankRequirement 3, 5 and 8,
            // asked for 3 to 5, yield the first two, because the range is inclusive at both ends.
            List<UnlockItemDef> itemList = GetItemsInCategory(container);
            return UnlockableSublist(itemList, fromRank, toRank, unlockType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> GetDLCUnlocks(IResourceAssetContainer container)
        {
            // The range 0 to Int32.MaxValue keeps every DLC item of the container whose
            // RankRequirement is not negative.
            return GetUnlocksInCategory(container, 0, Int32.MaxValue,
                UnlockCriteriaType.DLC, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> GetUnlocksFromContainer(IResourceAssetContainer container)
        {
            return GetItemsInCategory(container);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<GUIDUnion> GetAlwaysAvailable()
        {
            // Collects the GUIDs of the defs whose criterion is Always, in Assets order.
            List<UnlockItemDef> itemList = GetItemsLockedBy(UnlockCriteriaType.Always);

            List<GUIDUnion> list = new List<GUIDUnion>(itemList.Count);

            foreach (UnlockItemDef item in itemList)
            {
                list.Add(item.GUID);
            }

            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> GetItemsLockedBy(UnlockCriteriaType criteriaType)
        {
            List<UnlockItemDef> itemList = new List<UnlockItemDef>();
            for (int i = 0; i < Assets.Length; i++)
            {
                UnlockItemDef def = Assets[i];

                // The criterion has to match exactly, and the result keeps Assets order.
                if (def.UnlockOptions.UnlockCriteria == criteriaType)
                {
                    itemList.Add(def);
                }
            }

            return itemList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<GUIDUnion> GetRewardPool()
        {
            return new List<GUIDUnion>();
        }

        /// <summary>
        /// Whether the item unlocks by this kind of criterion; a missing def or missing options
        /// count as not available.
        /// </summary>
        public bool AssetAvailable(UnlockItemDef def, UnlockCriteriaType unlockType)
        {
            return def != null && def.UnlockOptions != null && def.UnlockOptions.UnlockCriteria == unlockType;
        }

        /// <summary>
        /// As above, and the rank the item needs lies from fromRank to toRank inclusive.
        /// </summary>
        public bool AssetAvailable(UnlockItemDef def, UnlockCriteriaType unlockType, int fromRank, int toRank)
        {
            // Builds on the two-argument check, so a null def or null options short-circuit to
            // false before RankRequirement is read.
            return AssetAvailable(def, unlockType)
                && def.UnlockOptions.RankRequirement >= fromRank
                && def.UnlockOptions.RankRequirement <= toRank;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> UnlockableSublist(List<UnlockItemDef> list, int fromRank, int toRank,
            UnlockCriteriaType unlockType)
        {
            List<UnlockItemDef> newList = new List<UnlockItemDef>();

            // A null list gives an empty result, not null.
            if (list == null)
            {
                return newList;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (AssetAvailable(list[i], unlockType, fromRank, toRank))
                {
                    newList.Add(list[i]);
                }
            }

            return newList;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UnlockItemDef> UnlockableSublist(List<UnlockItemDef> list, UnlockCriteriaType unlockType)
        {
            List<UnlockItemDef> newList = new List<UnlockItemDef>();

            if (list == null)
            {
                return newList;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (AssetAvailable(list[i], unlockType))
                {
                    newList.Add(list[i]);
                }
            }

            return newList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryRegisterAsset(UnityEngine.Object targetObject)
        {
            // The base registration has to succeed first; if it fails, false is returned without
            // touching any def.
            if (!base.TryRegisterAsset(targetObject))
            {
                return false;
            }

            for (int i = 0; i < Assets.Length; i++)
            {
                UnlockItemDef def = Assets[i];

                // Finds the def the base call added by comparing its GUID with the GUID taken from
                // the Unity object.
                if (def.GUID == targetObject.GuidFromUnityObject())
                {
                    // Init runs before the options check, so the def can take its GUID from its
                    // asset first; a def without UnlockOptions makes registration return false.
                    def.Init();

                    if (def.UnlockOptions == null)
                    {
                        return false;
                    }

                    def.UnlockOptions.Init();

                    return true;
                }
            }

            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsUnlocked(GUIDUnion guid)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                UnlockItemDef def = Assets[i];

                if (def.GUID == guid)
                {
                    // The first def with this GUID decides, through its options' IsUnlocked.
                    return def.UnlockOptions.IsUnlocked();
                }
            }
            
            // An unknown GUID is logged and counts as unlocked.
            CGDebug.LogError("Unlockable \"{0}\" not found", guid.Guid);

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IPresentableResourceAsset> GetLevelUnlocks(int rank)
        {
            List<IPresentableResourceAsset> items = new List<IPresentableResourceAsset>();
            for (int i = 0; i < Assets.Length; i++)
            {
                UnlockItemDef def = Assets[i];

                // Null defs and defs without options are skipped, so one bad entry does not fail
                // the whole query.
                if (def == null)
                {
                    continue;
                }

                if (def.UnlockOptions == null)
                {
                    continue;
                }

                // PlayerRank and LobbyRank items are both matched on RankToUnlock equal to rank,
                // and items with other criteria are never returned. Example: rank 4 returns the
                // rank-criterion items whose RankToUnlock is exactly 4, not those below it.
                if (def.UnlockOptions.UnlockCriteria == UnlockCriteriaType.PlayerRank)
                {
                    if (rank == def.UnlockOptions.RankToUnlock)
                    {
                        items.Add(def);
                    }
                }
                else if (def.UnlockOptions.UnlockCriteria == UnlockCriteriaType.LobbyRank)
                {
                    if (rank == def.UnlockOptions.RankToUnlock)
                    {
                        items.Add(def);
                    }
                }
            }
        
            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RarityType GetRarity(GUIDUnion guid)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                UnlockItemDef def = Assets[i];

                if (def.GUID == guid)
                {
                    return def.rarity;
                }
            }
            
            // An unknown GUID logs an error and returns the enum's default value.
            CGDebug.LogError("Unlockable \"{0}\" not found", guid.Guid);

            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetAchievementUnlocks(GUIDUnion assetGuid, out List<UnlockItemDef> defs)
        {
            // defs is always a new list, empty when nothing matches, and the return value says
            // whether it has entries.
            defs = new List<UnlockItemDef>();
            for (int i = 0; i < Assets.Length; i++)
            {
                UnlockItemDef def = Assets[i];

                // Only items with the Achievement criterion whose AchievementGuid matches are
                // collected.
                if (def.UnlockOptions.UnlockCriteria == UnlockCriteriaType.Achievement &&
                    def.UnlockOptions.AchievementGuid == assetGuid)
                {
                    defs.Add(def);
                }
            }

            return defs.Count > 0;
        }
    }
}
