/*
 * Builds a survivor quest straight from the given quest asset, with no pilgrimage lookup and no
 * challenge sector. A System.Random made from the seed picks a spawn sector, then route sectors
 * from the asset's own sector list. The same generator then feeds objective creation, so equal
 * seeds repeat a quest only while the draw order stays as written. Every sector gets mission ids
 * before its classifiers are paired with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using Gameplay.Quests;
using ResourceAssets;
using PELRENIX.DothCore.Assets;
using UnityEngine;
using Random = System.Random;

namespace Gameplay.Quests
{
    public static partial class SurvivorQuestGenerator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Quest Create(QuestAsset questAsset, int seed)
        {
            Quest quest = new Quest();
            Random random = new Random(seed);
            // The List constructor runs the iterator to the end here, so all sector draws happen
            // before objective creation uses the generator.
            quest.sectorSequence = new List<GameSessionSector>(CreateSessionSectors(questAsset.SectorAssets, random));
            quest.currentSector = quest.sectorSequence[0];

            HashSet<(GameSessionSector, Classifier)> sectorClassifiers = new();

            foreach (var fullCurrentSector in quest.sectorSequence)
            {
                fullCurrentSector.AssignMissionIds();
                foreach (var classifier in fullCurrentSector.classifier)
                {
                    sectorClassifiers.Add((fullCurrentSector, classifier));
                }
            }

            foreach (var result in CreateStandardQuestObjectives(questAsset, random, sectorClassifiers))
            {
                quest.objectivesLibrary.AddObjective(result);
            }

            return quest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<GameSessionSector> CreateSessionSectors(List<ScriptableObjectRef> sectorRefs, Random random)
        {
            // Copied, so removing picked entries leaves questAsset.SectorAssets unchanged.
            sectorRefs = new List<ScriptableObjectRef>(sectorRefs);
            var randomSpawnSector = DyLoader.instance.GetRandom<SpawnSector>(random);
            
            
            if (randomSpawnSector == null)
            {
                throw new Exception("No valid spawn asset was found! Please check, if given asset is clean!");
            }
            GameSessionSector currentSector = (SpawnSector)randomSpawnSector.LoadAssetBlocking();
            yield return currentSector;

            for (int i = 0; i < questSectorCount; i++)
            {
                // Draws without replacement, each draw over the shrinking list. The first picked
                // sector is built with 1, the next with 2, and so on. An empty list, or an asset
                // that does not load as Code.Gameplay.Sector, ends in an exception that is raised
                // during enumeration.
                var idx = random.Next(sectorRefs.Count);
                ScriptableObjectRef scriptableObjectRef = sectorRefs[idx];
                var next = scriptableObjectRef.LoadAssetBlocking() is Code.Gameplay.Sector definition ? new GameSessionSector(definition.name, i + 1, definition) : null;
                if (next == null)
                {
                    throw new Exception("No valid sector/challenge assets were found! Please check if these assets are properly tagged with given tags!");
                }
                
                currentSector = next;
                sectorRefs.RemoveAt(idx);
                yield return currentSector;
            }
        }
    }
}
