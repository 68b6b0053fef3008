using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gameplay.Hub
{
    /// <summary>
    /// The quests a player has played, and those kept for a preserved session; saved as JSON in a
    /// data buffer.
    /// </summary>
    public class PlayerProgress
    {
        public const string BUFFER_KEY = "PlayerProgress";

        public List<QuestData> QuestData = new List<QuestData>();

        public List<QuestData> PreservedProgress = new List<QuestData>();

        /// <summary>
        /// The progress saved in the buffer; a fresh one when it holds none.
        /// </summary>
        public static PlayerProgress Load(Dictionary<string, string> buffer)
        {
            if (buffer != null && buffer.TryGetValue(BUFFER_KEY, out var json) && !string.IsNullOrEmpty(json))
            {
                return JsonConvert.DeserializeObject<PlayerProgress>(json) ?? new PlayerProgress();
            }
            return new PlayerProgress();
        }

        public static void Save(PlayerProgress progress, Dictionary<string, string> buffer)
        {
            if (buffer == null || progress == null)
            {
                return;
            }
            buffer[BUFFER_KEY] = JsonConvert.SerializeObject(progress);
        }

        /// <summary>
        /// Starts the survivor run of the quest with that seed afresh.
        /// </summary>
        public void ResetSurvivorState(string questFilepath, int seed)
        {
            foreach (var quest in QuestData)
            {
                if (quest.Quest_Filepath == questFilepath && quest.Seed == seed)
                {
                    quest.HubSurvivorState = HubSurvivorState.None;
                }
            }
        }
    }
}
