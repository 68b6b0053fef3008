using Gameplay.Hub;
using Gameplay.Quests;
using ResourceAssets;
using UnityEngine;

namespace Utils.Camera
{
    /// <summary>
    /// The hub's camera: it walks the crew in on arrival and, when a quest is started, hands the
    /// quest to the scene's loader.
    /// </summary>
    public class HubCamera : MonoBehaviour
    {
        public static HubCamera Instance { get; private set; }

        /// <summary>
        /// Whether the camera waits for the first walk-in before anything else.
        /// </summary>
        public static bool WaitForInitialAutowalk;

        public QuestAssetRef StartedQuest;
        public HubQuestManager.SessionStartType StartedQuestType;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Starts the quest: keeps it, then has the scene's GameSceneLoader load it.
        /// </summary>
        public void CallStartQuest(QuestAssetRef questAsset, HubQuestManager.SessionStartType startType, int seed, int challengeSeed)
        {
            StartedQuest = questAsset;
            StartedQuestType = startType;
            var loader = FindObjectOfType<GameSceneLoader>();
            if (loader != null && questAsset != null)
            {
                loader.LoadQuest(AssetGUID.From(questAsset.GUID), new System.Random(seed), challengeSeed);
            }
        }
    }
}
