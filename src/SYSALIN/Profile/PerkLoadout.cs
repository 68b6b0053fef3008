using System.Collections.Generic;
using System.Linq;
using Gameplay.Perks;
using Newtonsoft.Json;

namespace SYSALIN.Profile
{
    /// <summary>
    /// One of the player's perk loadouts: its index and the level of each perk buff, keyed by the
    /// buff's asset id so that it saves as text.
    /// </summary>
    public class PerkLoadout
    {
        public int Index;
        public Dictionary<GUIDUnion, int> PerkLevels = new Dictionary<GUIDUnion, int>();

        [JsonConstructor]
        public PerkLoadout(int index, Dictionary<GUIDUnion, int> perkLevels)
        {
            Index = index;
            PerkLevels = perkLevels ?? new Dictionary<GUIDUnion, int>();
        }

        public PerkLoadout(int index, Dictionary<PerkBuff, int> perkLevels)
            : this(index, perkLevels?.ToDictionary(pair => pair.Key.ContainerGuid, pair => pair.Value))
        {
        }

        public static PerkLoadout FromJson(string json)
        {
            return JsonConvert.DeserializeObject<PerkLoadout>(json);
        }
    }
}
