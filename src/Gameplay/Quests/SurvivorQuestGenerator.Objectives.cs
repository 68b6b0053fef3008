using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using Random = System.Random;

namespace Gameplay.Quests
{
    public static partial class SurvivorQuestGenerator
    {
        /// <summary>
        /// How many sectors follow the spawn sector in a survivor quest.
        /// </summary>
        public static int questSectorCount = 3;

        /// <summary>
        /// The objectives of a survivor quest, made as for a standard quest from the sectors'
        /// classifiers.
        /// </summary>
        public static IEnumerable<Objective> CreateStandardQuestObjectives(QuestAsset questAsset, Random random, HashSet<(GameSessionSector, Classifier)> sectorClassifiers)
        {
            return StandardQuestGenerator.CreateStandardQuestObjectives(questAsset, random, sectorClassifiers);
        }
    }
}
