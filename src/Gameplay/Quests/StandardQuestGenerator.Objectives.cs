using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;
using Random = System.Random;

namespace Gameplay.Quests
{
    public static partial class StandardQuestGenerator
    {
        /// <summary>
        /// How many sectors follow the spawn sector in a standard quest.
        /// </summary>
        public static int questSectorCount = 3;

        /// <summary>
        /// One objective for each sector, in the order the sectors first appear: it holds the
        /// sector (as its staging and its primary sector, until the session assigns a staging
        /// sector) and the sector's classifiers, and one of the asset's objective definitions
        /// drawn with the random given (none when the asset has none).
        /// </summary>
        public static IEnumerable<Objective> CreateStandardQuestObjectives(QuestAsset questAsset, Random random, HashSet<(GameSessionSector, Classifier)> sectorClassifiers)
        {
            var objectiveData = questAsset?.GetAllObjectiveData()?.ToList() ?? new List<ObjectiveData>();
            var sectors = new List<GameSessionSector>();
            foreach (var (sector, _) in sectorClassifiers)
            {
                if (!sectors.Contains(sector))
                {
                    sectors.Add(sector);
                }
            }

            foreach (var sector in sectors)
            {
                yield return new Objective
                {
                    Asset = objectiveData.Count > 0 ? objectiveData[random.Next(objectiveData.Count)] : null,
                    primarySector = sector,
                    ObjectiveSectors = new List<GameSessionSector> { sector, sector },
                    Classifiers = sectorClassifiers.Where(pair => pair.Item1 == sector).Select(pair => pair.Item2).ToList()
                };
            }
        }
    }
}
