/*
 * Holds one perk loadout, keyed by perk asset GUID, and converts it to and from JSON with
 * Newtonsoft.
 */
using System;
using System.Collections.Generic;
using Gameplay.Perks;
using Newtonsoft.Json;

namespace SYSALIN.Profile
{
    /// <summary>
    /// One saved set of perk levels: its index among the player's loadouts and the level of each
    /// perk, by the perk's asset id.
    /// </summary>
    [Serializable]
    public class PerkLoadout
    {
        [JsonProperty] public int Index;
        [JsonProperty] public Dictionary<GUIDUnion, int> PerkLevels = new Dictionary<GUIDUnion, int>();

        public PerkLoadout()
        {
        }

        public PerkLoadout(int index, Dictionary<GUIDUnion, int> perkLevels)
        {
            Index = index;
            // The dictionary is copied, so the caller's later changes do not reach this loadout.
            if (perkLevels != null) PerkLevels = new Dictionary<GUIDUnion, int>(perkLevels);
        }

        public PerkLoadout(int index, Dictionary<PerkBuff, int> perkLevels)
        {
            Index = index;
            if (perkLevels == null) return;
            foreach (var pair in perkLevels)
            {
                // Null perks are skipped. When two perks share an asset GUID, the level of the one
                // enumerated last wins.
                if (pair.Key != null) PerkLevels[pair.Key.assetGuid] = pair.Value;
            }
        }

        public static PerkLoadout FromJson(string json)
        {
            // Empty input, or JSON that deserializes to null such as the literal null, gives an
            // empty loadout with index 0 instead of null.
            if (string.IsNullOrEmpty(json)) return new PerkLoadout();
            return JsonConvert.DeserializeObject<PerkLoadout>(json) ?? new PerkLoadout();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
