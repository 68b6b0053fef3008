/*
 * Maps loot-on-death droppers to their lists of loot roll configurations, looked up by GUID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.Loot;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "LootOnDeathDropperContainer", menuName = "CG/Containers/LootOnDeathDropperContainer")]
    public class LootOnDeathDropperContainer : ResourceAssetContainer<LootOnDeathDropperContainer, LootOnDeathDropper, LootOnDeathDropperDef>
    {
        /// <summary>
        /// Returns the def's own list instance, so a caller that edits it changes the serialized
        /// def.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<LootRollConfig> GetLootRollAttempts(GUIDUnion guid) => Get(guid).LootRollAttempts;
    }

    [System.Serializable]
    public class LootOnDeathDropperDef : ResourceAssetDef<LootOnDeathDropper>, IComparable<LootOnDeathDropperDef>
    {
        public List<LootRollConfig> LootRollAttempts;

        #region IComparable
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(LootOnDeathDropperDef other)
        {
            // Every pair compares equal, so sorting imposes no order on these defs.
            return 0;
        }
        #endregion
    }
}
