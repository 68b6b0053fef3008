using System.Collections.Generic;
using System.Linq;
using Gameplay.NPC.AI;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 21-40, third pass: the spawn director's profiles, unit tracking and limiters, and
/// quest generation, through the game's own classes as a scene holds them.
/// </summary>
[Collection("Engine")]
public class GameplayWave3LateTests
{
    // Job 36: a spawner set up from its profile (as the scenario's DirectorCreateSpawner does)
    // spawns the profile's first entry, takes the profile's decision tree for the director's
    // ticks, and its amount limiter holds the entry back while its unit lives.
    [Fact]
    public void ASpawnerFromItsProfileTracksItsUnitsAndItsLimiterHoldsTheEntryBackWhileTheyLive()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var prefabObject = new GameObject("SHIP-ENMY-WAVE");
        prefabObject.AddComponent<PhotonView>();
        var prefab = prefabObject.AddComponent<SpaceCraft>();
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefab));
        var wave = new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-WAVE") };
        var entry = new SpawnerUnitEntry
        {
            ObjectRef = wave,
            SpawnerUnitLimiters = new SpawnerUnitLimiter[] { new SpawnerUnitAmountLimiter { value = 1 } }
        };
        var profile = ScriptableObject.CreateInstance<SpawnerProfile>();
        profile.ProfileData = new SpawnerProfileData
        {
            PossibleUnitsToSpawn = new List<SpawnerUnitEntry> { entry },
            PriorityUnitsTrees = new List<SpawnerProfileTree>
            {
                new SpawnerProfileTree
                {
                    RootNode = new SpawnerDecisionTargetIntensity
                    {
                        TargetIntensity = 5,
                        LessOrEqualNode = new SpawnerDecisionResolveUnitEntry { UnitEntry = new NodeUnitEntry { ObjectRef = wave } },
                        AboveNode = new SpawnerDecisionResolveUnitEntry { UnitEntry = new NodeUnitEntry() },
                    }
                }
            }
        };
        var spawnerObject = new GameObject("Spawner");
        spawnerObject.AddComponent<PhotonView>();
        var spawner = spawnerObject.AddComponent<Spawner>();
        spawner.targetSector = new GameSessionSector();
        spawner.Identifier = new ScriptableObjectRef();
        spawner.targetIntensity = 3;
        var intensities = ScriptableObject.CreateInstance<IntensityTable>();
        intensities.DefaultIntensity = 1;
        IntensityTable.Current = intensities;
        try
        {
            spawner.SpawnerProfile = profile;
            List<SpaceCraft> Units() => Object.FindObjectsOfType<SpaceCraft>().Where(o => o != prefab).ToList();

            var first = Assert.Single(Units());
            Assert.Same(first, Assert.Single(Assert.Single(entry.ActiveUnits)));
            Assert.Same(spawner, profile.ProfileData.PriorityUnitsTrees[0].Spawner);

            spawner.AddSpawnerUnitEntry(entry);
            Assert.Single(Units());

            var director = new GameObject("Director").AddComponent<AIDirector>();
            director.spawners = new List<Spawner>();
            director.RegisterSpawner(spawner);
            director.DirectorTick();
            Assert.Equal(2, Units().Count);
            Assert.Equal(2f, spawner.CurrentIntensity);

            first.DestroyObject();
            Assert.Empty(entry.ActiveUnits);
            Assert.NotEqual(0, entry.LastDeathTimeStamp);
            spawner.AddSpawnerUnitEntry(entry);
            Assert.Single(entry.ActiveUnits);
        }
        finally
        {
            IntensityTable.Current = null;
        }
    }
}
