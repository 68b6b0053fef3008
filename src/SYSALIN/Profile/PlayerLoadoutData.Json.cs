using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;

namespace SYSALIN.Profile
{
    public partial class PlayerLoadoutData
    {
        public PlayerLoadoutData()
        {
        }

        /// <summary>
        /// A loadout read back from the ids of its cosmetic slots, in the order Get gives them;
        /// an empty or missing text gives an empty loadout.
        /// </summary>
        public PlayerLoadoutData(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            var ids = JsonConvert.DeserializeObject<List<GUIDUnion>>(json);
            if (ids == null)
            {
                return;
            }

            helmet = Slot<HelmetCosmetic>(ids, 0);
            suit = Slot<SuitCosmetic>(ids, 1);
            projection = Slot<SYSALIN.Client.PlayerData.ProjectionCosmetic>(ids, 2);
            jetPack = Slot<JetpackItem>(ids, 3);
            jetpackTrail = Slot<PlayerJetpackTrail>(ids, 4);
            chest = Slot<ChestCosmetic>(ids, 5);
            colorScheme = Slot<ColorSchemeCosmetic>(ids, 6);
            shoulder = Slot<ShoulderCosmetic>(ids, 7);
            flashLight = Slot<PlayerFlashlight>(ids, 8);
        }

        private static T Slot<T>(List<GUIDUnion> ids, int index) where T : class
        {
            return index < ids.Count ? GUIDUnion.GetAssetFromGUID(ids[index]) as T : null;
        }
    }
}
