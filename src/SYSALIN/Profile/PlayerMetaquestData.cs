/*
 * Tracks when each metaquest was last completed, as Unix seconds in UTC, and which quests are
 * currently available. Completing a quest stamps its time and then re-evaluates every quest
 * definition, so availability is refreshed for all quests, not just that one.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ResourceAssets;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

namespace SYSALIN.Profile
{
    public partial class PlayerMetaquestData : IPlayerMetaquestData
    {
        public Dictionary<GUIDUnion, long> lastQuestCompletionTime;
        public List<GUIDUnion> availableQuests;

        /// <summary>
        /// Both properties create their backing collection on first access, so a null field reads
        /// as empty.
        /// </summary>
        public Dictionary<GUIDUnion, long> LastQuestCompletionTime { [MethodImpl(MethodImplOptions.NoInlining)] get { if (lastQuestCompletionTime == null) { lastQuestCompletionTime = new(); } return lastQuestCompletionTime; } }
        public List<GUIDUnion> AvailableQuests { [MethodImpl(MethodImplOptions.NoInlining)] get { if (availableQuests == null) { availableQuests = new(); } return availableQuests; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetQuestComplete(GUIDUnion questId)
        {
            // Overwrites any earlier time, so only the latest completion is kept; the call always
            // returns true.
            LastQuestCompletionTime[questId] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            RefreshQuestAvailability();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsQuestAvailable(GUIDUnion questId)
        {
            return AvailableQuests.Contains(questId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshQuestAvailability()
        {
            var defs = ResourceAssetCollection.GetCollection<ResourceAssets.QuestDef>(GDefCategory.QUESTS).ToArray();
            if (defs == null)
            {
                Debug.LogError("Quest defs were null!");
                return;
            }
            foreach (var e in defs)
            {
                var d = ((ResourceAssets.QuestDef)e);
                // Both filters must pass; if QuestFilter fails, QuestFilterImpl isn't called.
                bool success = (d.QuestFilter.Invoke(this, d) && d.QuestFilterImpl.Invoke(this, d));
                if (success)
                {
                    // A quest that passes has its objectives reset on every refresh, even one that
                    // is already available.
                    d.ResetQuestObjectives();
                    if (!AvailableQuests.Contains(d.AssetGUID))
                    {
                        AvailableQuests.Add(d.AssetGUID);
                    }
                }
                else
                {
                    // Removing an id that isn't listed does nothing.
                    AvailableQuests.Remove(d.AssetGUID);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {

        }
    }
}
