using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;

namespace SYSALIN.Profile
{
    public partial class PlayerMetaquestData
    {
        /// <summary>
        /// The metaquests read back from the last completion time of each quest; none when
        /// nothing was stored.
        /// </summary>
        public static PlayerMetaquestData FromJson(string json)
        {
            var data = new PlayerMetaquestData();
            if (!string.IsNullOrEmpty(json))
            {
                data.lastQuestCompletionTime = JsonConvert.DeserializeObject<Dictionary<GUIDUnion, long>>(json);
            }
            return data;
        }
    }
}
