using Code.Gameplay;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.Quests
{
    /// <summary>
    /// Table for single and miscellaneous Quest containers in the GameCore game.
    /// </summary>
    [CreateAssetMenu(fileName = "QuestTable", menuName = "CG/Data Tables/QuestTable")]
    public class QuestTable : DataTable<QuestTable>
    {
        /// <summary>
        /// Quest references for the endless, loadout challenge and survival modes.
        /// </summary>
        public QuestAssetRef EndlessQuest;
        public QuestAssetRef LoadoutChallengeQuest;
        public QuestAssetRef SurvivalQuest;
        /// <summary>
        /// Mood images are plain Sprite references stored with this table asset.
        /// </summary>
        public Sprite EndlessMoodImage;
        public Sprite LoadoutChallangeMoodImage;
        public Sprite SurvivorMoodImage;
        public Sprite VoidMoodImage;
    }
}
