/*
 * Builds the list of quest choices as QuestParameters, each a quest asset GUID plus a seed, and
 * converts such lists to and from a flat int array. RollAllQuestParameters gathers candidate
 * assets from tagged lookups, then gives each one the lowest seed not yet used for that asset, so
 * no two entries are equal by Equals. The int form holds five ints per entry, the four GUID ints
 * and then the seed, and IntArrayToParameters reads them back in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.Quests
{
    public static class QuestGenerationHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<QuestParameters> RollAllQuestParameters()
        {
            // The three lookups are concatenated, so the candidate list can hold the same asset
            // more than once; each repeat gets the next free seed.
            var availableQuests = GetAvailableNonPilgrimageQuests();

            var questList = new List<QuestParameters>();

            foreach (var quest in availableQuests)
            {
                // Passing the growing list lets each roll skip seeds already taken. For example,
                // an asset seen twice gets seed 0 and then seed 1.
                var questParam = RollQuestParameters(quest, questList);
                if (questParam != default)
                {
                    questList.Add(questParam);
                }
            }

            return questList;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<QuestAsset> GetAvailableNonPilgrimageQuests()
        {
            // Three lookups, one tag list each, all using TagMode.IGNORE_ON_MISSING. Their results
            // are appended in this order and repeats are kept.
            var baseQuests = PELRENIX.DothCore.Assets.DyLoader.instance.GetAll<QuestAsset>(new()
            {
                ".Scenario"
            }, TagMode.IGNORE_ON_MISSING);

            var spellBaseQuests = PELRENIX.DothCore.Assets.DyLoader.instance.GetAll<QuestAsset>(new()
            {
                "NormalShadowSpell"
            }, TagMode.IGNORE_ON_MISSING);

            var bossQuests = PELRENIX.DothCore.Assets.DyLoader.instance.GetAll<QuestAsset>(new()
            {
                "NormalShadowSpell"
            }, TagMode.IGNORE_ON_MISSING);

            var result = new List<QuestAsset>();
            result.AddRange(baseQuests);
            result.AddRange(spellBaseQuests);
            result.AddRange(bossQuests);

            return result;
        }


        /// <summary>
        /// Let asset decide which parameters were necessary to entirely describe the quest
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuestParameters RollQuestParameters(QuestAsset questAsset, List<QuestParameters> questParametersList)
        {
            // Counts up from seed 0 until no earlier entry has the same GUID and seed. Because the
            // list is finite, this takes at most one more step than there are entries.
            int seed = 0;
            while (true)
            {
                var parameters = new QuestParameters
                {
                    QuestAssetGuid = questAsset.Guid.guid,
                    Seed = seed
                };

                if (questParametersList.Any(q => q.Equals(parameters)))
                {
                    seed++;
                    continue;
                }

                return parameters;
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[] ParametersToIntArray(List<QuestParameters> questParametersList)
        {
            // Each entry becomes five ints, so two entries give a ten-int array. Indexes 0 to 3 of
            // QuestAssetGuid are read, so a shorter GUID array throws.
            return questParametersList.Select(q => new[]
            {
                q.QuestAssetGuid[0],
                q.QuestAssetGuid[1],
                q.QuestAssetGuid[2],
                q.QuestAssetGuid[3],
                q.Seed,
            }).SelectMany(q => q).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<QuestParameters> IntArrayToParameters(int[] intArray)
        {
            const int n = 5;
            var questParameters = new List<QuestParameters>(intArray.Length / n);
            int counter = 0;

            // The array length must be a multiple of 5; 10 ints give two entries. A trailing group
            // of fewer than five ints makes the indexing run past the end and throw
            // IndexOutOfRangeException.
            while (counter * n < intArray.Length)
            {
                questParameters.Add(new QuestParameters()
                {
                    QuestAssetGuid = new[]
                    {
                        intArray[counter * n + 0],
                        intArray[counter * n + 1],
                        intArray[counter * n + 2],
                        intArray[counter * n + 3],
                    },
                    Seed = intArray[counter * n + 4],
                });
                counter++;
            }
            return questParameters;
        }
    }
}
