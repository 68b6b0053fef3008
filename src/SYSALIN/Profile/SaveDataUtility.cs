using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
    /// <summary>
    /// Builds and reads the saved sections of the local profile. A section stands in PlayerPrefs
    /// under "_SAVE_" and its name, the names PlayerProfileLocalSave writes.
    /// </summary>
    public static class SaveDataUtility
    {
        private const string KeyPrefix = "_SAVE_";

        /// <summary>
        /// The name each section type is saved under by PlayerProfileLocalSave.
        /// </summary>
        private static readonly Dictionary<string, string> SectionNames = new Dictionary<string, string>
        {
            { "PlayerUnlocksCollection", "unlocks" },
            { "PlayerPerks", "playerPerksData" },
            { "PlayerLoadout", "playerLoadout" },
            { "PlayerShipLoadoutData", "playerLoadouts" },
            { "PlayerUnseenCollection", "unseen" },
            { "PlayerRewardsCollection", "playerRewards" },
            { "PlayerAchievements", "profileAchievements" },
            { "PlayerTrackedMetrics_v2", "profileMetrics" },
            { "PlayerPreservedSessionData", "PreservedGameSession" },
            { "PlayerBlockListData", "blockedplayers" },
            { "KeyStorage", "customKeybinds" },
        };

        public static SaveDataAsset CreateData()
        {
            return new SaveDataAsset();
        }

        /// <summary>
        /// The section's JSON as its members mark it ([JsonProperty]), the form the cloud save
        /// writes too. A member that leads back to an object already being written (a whole
        /// profile's sections pointing at their profile) is left out.
        /// </summary>
        public static SaveDataAsset CreateData(object section)
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings { ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore };
            return new SaveDataAsset { json = section == null ? string.Empty : Newtonsoft.Json.JsonConvert.SerializeObject(section, settings) };
        }

        public static SaveDataAsset CreateJsonData(string json)
        {
            return new SaveDataAsset { json = json };
        }

        /// <summary>
        /// The saved section of that name, or an empty one when nothing, or nothing readable, is saved
        /// under it.
        /// </summary>
        public static SaveDataAsset LoadAssetData(string name)
        {
            string saved = PlayerPrefs.GetString(KeyPrefix + name, "");
            try
            {
                return string.IsNullOrEmpty(saved) ? new SaveDataAsset() : JsonUtility.FromJson<SaveDataAsset>(saved);
            }
            catch (ArgumentException e)
            {
                Debug.LogWarning($"The saved {name} can't be read ({e.Message}); its defaults are used.");
                return new SaveDataAsset();
            }
        }

        public static SaveDataAsset LoadAssetData<T>()
        {
            return LoadAssetData(SectionNames.TryGetValue(typeof(T).Name, out var name) ? name : typeof(T).Name);
        }

        public static SaveDataAsset LoadAssetData<T>(string name)
        {
            return LoadAssetData(name);
        }

        public static void Save(string name, SaveDataAsset save)
        {
            PlayerPrefs.SetString(KeyPrefix + name, JsonUtility.ToJson(save, true));
        }
    }
}
