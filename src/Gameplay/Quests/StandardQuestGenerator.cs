/*
 * Builds a standard quest from a quest asset and a seed. One System.Random made from the seed
 * drives every pick in a fixed order: a tagged pilgrimage asset, the spawn and route sectors, a
 * challenge sector, then the objectives. The same seed and asset set give the same quest only
 * while that order stays as written. Each sector gets its mission ids, and every (sector,
 * classifier) pair is handed to objective creation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using ResourceAssets;
using UnityEngine;
using PELRENIX.DothCore.Assets;
using Random = System.Random;

namespace Gameplay.Quests
{
    public static partial class StandardQuestGenerator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Quest CreateStandardQuest(QuestAsset questAsset, int randomSeed)
        {
            Quest quest = new Quest();

            //load pilgrimage asset
            Random random = new Random(randomSeed);
            // Picks among assets that match the given quest's tags. The pilgrimage asset, not the
            // given one, supplies the sectors and objectives.
            var pilgrimageAsset = DyLoader.instance.GetRandom<QuestAsset>(random, questAsset.Tags);
            if (pilgrimageAsset == null)
            {
                throw new Exception("No valid pilgrimage assets were found! Please check if assets are properly tagged!");
            }

            //generate currentSession
            quest.sectorSequence = new List<GameSessionSector>(CreateSessionSectors(pilgrimageAsset.SectorAssets, random));
            // Runs after the sector picks, because the List constructor above has already run the
            // iterator to the end and used up its random draws.
            var randomChallengeSector = DyLoader.instance.GetRandom<ChallengeSector>(random);
            quest.challengeSector = (ChallengeSector)randomChallengeSector.LoadAssetBlocking();


            // Index 0 is the spawn sector, so the quest starts there.
            quest.currentSector = quest.sectorSequence[0];

            // A set of pairs, so a pair added twice is kept once.
            HashSet<(GameSessionSector, Classifier)> sectorClassifiers = new();
            
            foreach (var fullCurrentSector in quest.sectorSequence)
            {
                fullCurrentSector.AssignMissionIds();
                foreach (var classifier in fullCurrentSector.classifier)
                {
                    sectorClassifiers.Add((fullCurrentSector, classifier));
                }
            }

            foreach (var result in CreateStandardQuestObjectives(pilgrimageAsset, random, sectorClassifiers))
            {
                quest.objectivesLibrary.AddObjective(result);
            }


            return quest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<GameSessionSector> CreateSessionSectors(List<ScriptableObjectRef> sectorRefs, Random random)
        {
            // A copy, so picked references can be removed without changing the asset's own list.
            sectorRefs = new List<ScriptableObjectRef>(sectorRefs);
            var randomSpawnSector = DyLoader.instance.GetRandom<SpawnSector>(random);
            if (randomSpawnSector == null)
            {
                throw new Exception("No valid spawn asset was found! Please check, if given asset is clean!");
            }
            GameSessionSector currentSector = (SpawnSector)randomSpawnSector.LoadAssetBlocking();
            yield return currentSector;

            // Picks questSectorCount sectors without replacement. With 5 refs, the first draw
            // falls in 0..4, that ref is removed, and the next draw falls in 0..3. Too few refs
            // leave an empty list, and indexing it throws; a ref that does not load as
            // Code.Gameplay.Sector throws too. Because this is an iterator, these exceptions
            // surface while the caller enumerates it.
            for (int i = 0; i < questSectorCount; i++)
            {
                var idx = random.Next(sectorRefs.Count);
                var next = sectorRefs[idx].LoadAssetBlocking() is Code.Gameplay.Sector definition ? new GameSessionSector(definition.name, i + 1, definition) : null;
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
