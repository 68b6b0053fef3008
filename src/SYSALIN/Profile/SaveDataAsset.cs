using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace SYSALIN.Profile
{
    /// <summary>
    /// One saved section of the local profile as it stands in PlayerPrefs: the section's fields as
    /// JSON, or a plain list of entries (ids) for the item collections.
    /// </summary>
    [Serializable]
    public class SaveDataAsset
    {
        public string json;
        public List<string> data = new List<string>();

        /// <summary>
        /// Writes the saved section over the target, in the form PlayerProfileLocalSave wrote it:
        /// an item collection or the block list from its list of ids, the rewards from their
        /// packed numbers, any other section from its fields. Nothing saved leaves the target as it
        /// is.
        /// </summary>
        public void Populate(object target)
        {
            if (target == null)
                return;

            switch (target)
            {
                case CategorisedItemCollection collection:
                    if (data.Count > 0)
                        collection.Reset(null, data.ConvertAll(GUIDUnion.Parse));
                    return;
                case PlayerBlockListData blockList:
                    foreach (var playFabID in data)
                        blockList._blockedPlayers[playFabID] = new BlockedPlayerEntry(playFabID, default, default, "", DateTime.MinValue);
                    return;
                case PlayerRewardsCollection rewards:
                    PopulateRewards(rewards);
                    return;
            }

            if (!string.IsNullOrEmpty(json))
                JsonConvert.PopulateObject(json, target);
        }

        /// <summary>
        /// Reads the rewards as SaveRewards packs them: amount, id length, then one number a
        /// character of the id.
        /// </summary>
        private void PopulateRewards(PlayerRewardsCollection rewards)
        {
            if (string.IsNullOrEmpty(json))
                return;

            var packed = JsonConvert.DeserializeObject<List<int>>(json);
            for (int i = 0; i + 1 < packed.Count;)
            {
                int amount = packed[i];
                int length = packed[i + 1];
                var id = new char[length];
                for (int ch = 0; ch < length; ch++)
                    id[ch] = (char)packed[i + 2 + ch];
                rewards.rewards[GUIDUnion.Parse(new string(id))] = amount;
                i += 2 + length;
            }
        }
    }
}
