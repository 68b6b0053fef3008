using System;
using Gameplay.Quests;
using UnityEngine;

namespace Gameplay.Hub
{
    /// <summary>
    /// Loads a quest from the boot scene: it keeps the quest asked for, with its random and
    /// challenge seed, and tells its listeners.
    /// </summary>
    public class GameSceneLoader : MonoBehaviour
    {
        public AssetGUID QuestGuid;
        public System.Random QuestRandom;
        public int ChallengeSeed = -1;
        public bool IsQuestRequested;

        public event Action<AssetGUID, System.Random, int> OnQuestLoadRequested;

        public void LoadQuest(AssetGUID questGuid, System.Random random, int challengeSeed)
        {
            QuestGuid = questGuid;
            QuestRandom = random;
            ChallengeSeed = challengeSeed;
            IsQuestRequested = true;
            OnQuestLoadRequested?.Invoke(questGuid, random, challengeSeed);
        }
    }
}
