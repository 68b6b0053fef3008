using Gameplay.MissionDifficulty;
using Gameplay.Utilities;

namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// A fresh difficulty state for a session of this quest: plain multipliers and base enemy
        /// level, to which the session adds its difficulty configs. The asset holds nothing
        /// that varies with the seed, so every seed gives the same start.
        /// </summary>
        public DifficultyState GetDifficultyState(uint seed)
        {
            return new DifficultyState
            {
                spawnGroupAmountMultiplier = new ModifiableFloat(1f),
                xpRewardMultiplier = new ModifiableFloat(1f),
                enemyLevel = 0
            };
        }
    }
}
