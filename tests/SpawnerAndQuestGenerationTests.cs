/*
 * Exercises the spawn director and quest generation by building their assets in code (prefabs,
 * profiles, quest assets, configurations), registering them in the containers and loaders that
 * resolve references, and then checking the live objects and data that result. Static state set
 * for a test, such as the current intensity table, the player-count table, loader registrations
 * and banked quest sections, is restored in a finally block so later tests in the shared "Engine"
 * collection start clean. Each test calls Engine.Reset first, and the tests that add PhotonView
 * objects also join an offline room before doing so.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.NPC.AI;
using Gameplay.Quests;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 21-40: the spawn director's profiles, unit tracking and limiters, and
/// quest generation, through the game's own classes as a scene holds them.
/// </summary>
[Collection("Engine")]
public class SpawnerAndQuestGenerationTests
{
    // Job 36: a spawner set up from its profile (as the scenario's DirectorCreateSpawner does)
    // spawns the profile's first entry, takes the profile's decision tree for the director's
    // ticks, and its amount limiter holds the entry back while its unit lives.
    [Fact]
    public void ASpawnerFromItsProfileTracksItsUnitsAndItsLimiterHoldsTheEntryBackWhileTheyLive()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The prefab's name doubles as the GUID text parsed below, so the wave reference and the
        // registered prefab carry the same identity.
        var prefabObject = new GameObject("SHIP-ENMY-WAVE");
        prefabObject.AddComponent<PhotonView>();
        var prefab = prefabObject.AddComponent<SpaceCraft>();
        // Registering the prefab lets the wave reference resolve to it when the spawner
        // instantiates units; the prefab itself stays in the scene as a SpaceCraft.
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefab));
        var wave = new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-WAVE") };
        // The amount limiter with value 1 is what later keeps a second copy of this entry from
        // spawning while its first unit is alive.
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
                    // Only the LessOrEqualNode names the wave; the AboveNode holds an empty entry,
                    // so the second unit the director tick is expected to spawn can only come from
                    // the less-or-equal branch against a target of 5.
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
        // With DefaultIntensity 1 from the table below, two live units give the 2 asserted after
        // the tick (2 × 1), which is still under this target of 3.
        spawner.targetIntensity = 3;
        var intensities = ScriptableObject.CreateInstance<IntensityTable>();
        intensities.DefaultIntensity = 1;
        IntensityTable.Current = intensities;
        try
        {
            // Assigning the profile is the step that spawns the first entry and binds the
            // profile's tree to this spawner; the asserts below check both effects.
            spawner.SpawnerProfile = profile;
            // Excludes the registered prefab, which FindObjectsOfType would otherwise count as a
            // unit.
            List<SpaceCraft> Units() => Object.FindObjectsOfType<SpaceCraft>().Where(o => o != prefab).ToList();

            var first = Assert.Single(Units());
            // ActiveUnits holds groups of units, so the double Single checks for exactly one group
            // holding exactly the spawned unit.
            Assert.Same(first, Assert.Single(Assert.Single(entry.ActiveUnits)));
            Assert.Same(spawner, profile.ProfileData.PriorityUnitsTrees[0].Spawner);

            // Adding the same entry again while its unit lives is held back by the amount limiter,
            // so the count stays at one.
            spawner.AddSpawnerUnitEntry(entry);
            Assert.Single(Units());

            var director = new GameObject("Director").AddComponent<AIDirector>();
            director.spawners = new List<Spawner>();
            director.RegisterSpawner(spawner);
            director.DirectorTick();
            // The tick adds the tree's unit, which belongs to the tree node's own entry rather
            // than to entry; that is why entry.ActiveUnits is empty once first is destroyed.
            Assert.Equal(2, Units().Count);
            Assert.Equal(2f, spawner.CurrentIntensity);

            // Destroying the unit removes its group from the entry and stamps LastDeathTimeStamp,
            // after which the amount limiter lets the entry spawn again.
            first.DestroyObject();
            Assert.Empty(entry.ActiveUnits);
            Assert.NotEqual(0, entry.LastDeathTimeStamp);
            spawner.AddSpawnerUnitEntry(entry);
            Assert.Single(entry.ActiveUnits);

            // An entry a scenario hands in is judged by its own limiters: a unit lost puts it on
            // its cooldown.
            var guarded = new SpawnerUnitEntry
            {
                ObjectRef = wave,
                SpawnerUnitLimiters = new SpawnerUnitLimiter[] { new SpawnerUnitCooldownLimiter { cooldown = 60 } }
            };
            // An entry handed in directly spawns at once because its only limiter, the cooldown,
            // has not yet been triggered by a death.
            spawner.AddSpawnerUnitEntry(guarded);
            var guard = Assert.Single(Assert.Single(guarded.ActiveUnits));
            guard.DestroyObject();
            // The death just recorded starts the 60 cooldown, so this second add spawns nothing.
            spawner.AddSpawnerUnitEntry(guarded);
            Assert.Empty(guarded.ActiveUnits);
        }
        finally
        {
            // The table is static, so it is cleared here whether or not the asserts passed.
            IntensityTable.Current = null;
        }
    }

    /// <summary>
    /// Creates and registers an ObjectiveData under the given name and returns a reference whose
    /// GUID is parsed from that same name; the later checks on Asset.name depend on this pairing.
    /// </summary>
    static ObjectiveDataRef Objective(ObjectiveDataContainer container, string name)
    {
        var data = ScriptableObject.CreateInstance<SYSALIN.Game.Scenarios.ObjectiveData>();
        data.name = name;
        Assert.True(container.TryRegisterAsset(data));
        return new ObjectiveDataRef { guid = GUIDUnion.Parse(name) };
    }

    // Job 25: an endless quest made from its asset and a seed plays its main objectives one a
    // section, each in a sector of the quest's own at a rising enemy level; once the chapter's
    // main objectives are used up the next section is its solar system's boss, after which the
    // level rises by the boss step. The same seed gives the same quest.
    [Fact]
    public void AnEndlessQuestGeneratesSectionsUpToItsSolarSystemsBossAtRisingEnemyLevels()
    {
        Engine.Reset();
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var objectives = ScriptableObject.CreateInstance<ObjectiveDataContainer>();
        var asset = ScriptableObject.CreateInstance<QuestAsset>();
        asset.name = "QUEST-ENDLESS";
        asset.assetGuid = GUIDUnion.Parse("QUEST-ENDLESS");
        asset.QuestType = QuestType.Endless;
        asset.SectorAssets = new List<ScriptableObjectRef>();
        // Five sectors give the quest its own pool to draw objective sectors from; each one is
        // registered before its reference is taken by name.
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C", "SECTOR-D", "SECTOR-E" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            Assert.True(locations.TryRegisterAsset(sector));
            asset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        var system = ScriptableObject.CreateInstance<Code.Gameplay.SolarSystem>();
        // The lair is not registered with the locations container; it reaches the quest only
        // through the boss option below.
        var lair = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
        lair.name = "SECTOR-LAIR";
        var boss = Objective(objectives, "OBJC-BOSS-KRAKEN");
        var config = ScriptableObject.CreateInstance<EndlessQuestConfiguration>();
        config.MainObjectiveDefinitions = new List<ObjectiveDataRef> { Objective(objectives, "OBJC-MAIN-ONE"), Objective(objectives, "OBJC-MAIN-TWO") };
        config.SideObjectiveDefinitions = new List<ObjectiveDataRef> { Objective(objectives, "OBJC-SIDE-ONE") };
        config.SolarSystems = new List<Code.Gameplay.SolarSystem> { system };
        config.SolarSystemBosses = new BossConfig
        {
            SolarSystemConfig = new List<SolarSystemBossOptions>
            {
                new SolarSystemBossOptions { SolarSystem = system, BossOptions = new List<BossObjectiveConfig> { new BossObjectiveConfig { Objective = boss, Sector = lair } } }
            }
        };
        // Without its configuration an endless quest can't be made.
        Assert.Throws<System.Exception>(() => QuestGenerator.Create(asset, 11));
        // Only with the configuration set does Create succeed, as the Throws just above checks.
        asset.EndlessQuestConfiguration = config;
        // Reads a section's enemy level as the minimum NPC level of its first objective sector.
        int Level(GameSessionSection section) => section.ObjectiveSectors[0].LevelSettings.NpcLevelMin;

        var quest = Assert.IsType<EndlessQuest>(QuestGenerator.Create(asset, 11));

        Assert.Same(asset, quest.Asset);
        Assert.Equal(11, quest.Seed);
        Assert.Same(quest.CurrentSection.ObjectiveSectors[0], quest.currentSector);
        // The expected levels start at 4 for the first main section and rise by 1 to 5 for the
        // second.
        Assert.Equal(4, Level(quest.CurrentSection));
        Assert.Equal(5, Level(quest.NextSection));
        var mains = new[] { quest.CurrentSection, quest.NextSection }.Select(s => s.Objectives[0].Asset.name).ToList();
        // The order of the two main objectives is left to the seed, so the names are sorted before
        // comparing.
        Assert.Equal(new[] { "OBJC-MAIN-ONE", "OBJC-MAIN-TWO" }, mains.OrderBy(n => n));
        Assert.All(quest.CurrentSection.ObjectiveSectors, s => Assert.StartsWith("SECTOR-", s.Definition.name));
        var nextId = quest.NextSection.AllAvailableSectorIds[0];
        // With false, a sector of the next section is not handed out; with true the same id
        // returns that section's first objective sector.
        Assert.Null(quest.RequestSector(nextId, false));
        Assert.Same(quest.NextSection.ObjectiveSectors[0], quest.RequestSector(nextId, true));

        // Both main objectives are now used up, so the next section becomes the solar system's
        // boss, in the lair, at level 6.
        quest.EndCurrentSection();
        var bossSection = quest.NextSection;
        Assert.Equal("OBJC-BOSS-KRAKEN", Assert.Single(bossSection.Objectives).Asset.name);
        Assert.Same(lair, bossSection.ObjectiveSectors[0].Definition);
        Assert.Equal(6, Level(bossSection));
        quest.EndCurrentSection();
        // After the boss the level jumps by 2 (6 to 8), against steps of 1 between main sections,
        // and main objectives are drawn again.
        Assert.Equal(8, Level(quest.NextSection));
        Assert.StartsWith("OBJC-MAIN-", quest.NextSection.Objectives[0].Asset.name);
        quest.EndCurrentSection();
        Assert.Equal(1, quest.GetBossesDefeatedCount());
        var progress = quest.GetProgress();
        Assert.True(progress.Endless);
        Assert.Equal(quest.currentSector.SectorIndex, progress.CurrentSector);
        Assert.Equal(GUIDUnion.Parse("QUEST-ENDLESS"), progress.QuestAsset);
        // The boss's sector must appear among the completed sectors once the quest has moved past
        // it.
        Assert.Contains(progress.CompletedSectors, c => c.SectorId == bossSection.ObjectiveSectors[0].SectorIndex);

        // A second quest from the same asset and seed 11, advanced by the same three section ends,
        // must produce the same sequence of sector names.
        var again = (EndlessQuest)QuestGenerator.Create(asset, 11);
        again.EndCurrentSection();
        again.EndCurrentSection();
        again.EndCurrentSection();
        Assert.Equal(quest.sectorSequence.Select(s => s.SectorName), again.sectorSequence.Select(s => s.SectorName));
    }

    // Jobs 25 and 29: the session loads its run's quest through the quest generator, so the quest
    // carries its asset (the id the quest manager's messages name), and the player-count table
    // scales the run's difficulty for the players in the game.
    [Fact]
    public void TheSessionsQuestCarriesItsAssetAndTheDifficultyOfItsPlayerCount()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // Leaving any sector first keeps state from earlier tests out of LoadQuest; the finally
        // block leaves it again.
        SectorController.ExitSector();
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var questAsset = ScriptableObject.CreateInstance<QuestAsset>();
        questAsset.name = "QUEST-SURVIVE";
        questAsset.SectorAssets = new List<ScriptableObjectRef>();
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            locations.TryRegisterAsset(sector);
            questAsset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        QuestAssetContainer.Instance.TryRegisterAsset(questAsset);
        var spawn = new SpawnSector();
        var challenge = new ChallengeSector();
        // The loader registrations are undone in finally, since the loader is a shared instance.
        var loader = PELRENIX.DothCore.Assets.DyLoader.instance;
        loader.Register(questAsset);
        loader.Register(spawn);
        loader.Register(challenge);
        var table = ScriptableObject.CreateInstance<Gameplay.MissionDifficulty.DifficultyPlayerCountTable>();
        table.setups = new List<Gameplay.MissionDifficulty.DifficultyPlayerCountTable.DifficultySetup>
        {
            new Gameplay.MissionDifficulty.DifficultyPlayerCountTable.DifficultySetup
            {
                // Only a one-player setup exists, which matches the single player of the offline
                // room.
                playerCount = 1,
                config = new Gameplay.MissionDifficulty.DifficultyConfig
                {
                    SpawnGroupAmountMultiplier = new Gameplay.Utilities.FloatModifier { Amount = 0.5f },
                    XpRewardMultiplier = new Gameplay.Utilities.FloatModifier { Amount = 0f }
                }
            }
        };
        Gameplay.MissionDifficulty.DifficultyPlayerCountTable.Current = table;
        try
        {
            var questObject = new GameObject("SurvivorQuestManager");
            questObject.AddComponent<PhotonView>();
            var survivor = questObject.AddComponent<SurvivorQuestManager>();
            survivor.Quests.Add(GUIDUnion.Parse("QUEST-SURVIVE").GetAsQuestRef());
            var session = new GameSession { activeQuestManager = survivor };
            // The spawn sector sits in the first available slot before the quest is loaded.
            session.AvailableSectors[0] = spawn;

            // LoadQuest resolves the manager's quest reference through the generator, which sets
            // Asset and QuestAssetRef on the result.
            session.LoadQuest();

            Assert.Same(questAsset, session.ActiveQuest.Asset);
            Assert.Equal(GUIDUnion.Parse("QUEST-SURVIVE"), session.ActiveQuest.QuestAssetRef.GUID);
            // The expected 1.5 from a setup Amount of 0.5 is 1 plus 0.5, so the modifier is added
            // to a base of 1 rather than multiplied into it.
            Assert.Equal(1.5f, session.difficultyState.GetSpawnGroupAmountMultiplier());
        }
        finally
        {
            Gameplay.MissionDifficulty.DifficultyPlayerCountTable.Current = null;
            loader.Unregister(questAsset);
            loader.Unregister(spawn);
            loader.Unregister(challenge);
            SectorController.ExitSector();
        }
    }

    /// <summary>
    /// Resumes an endless quest whose data already holds three sections, each with one sector at
    /// its own index and one EXPLORE_SECTOR mission, and loads up to sector 2.
    /// </summary>
    [Fact]
    public void AnEndlessRunResumedPastItsFirstSectionBanksEachSectionOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var session = new GameSession();
        new GameObject("GameSessionManager").AddComponent<GameSessionManager>().GameSession = session;
        var manager = new GameObject("EndlessQuestManager").AddComponent<EndlessQuestManager>();
        manager.gameSession = session;
        var sectorAsset = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
        sectorAsset.name = "SECTOR-RESUMED";
        Assert.True(ScriptableObject.CreateInstance<UniverseLocationContainer>().TryRegisterAsset(sectorAsset));
        var asset = ScriptableObject.CreateInstance<QuestAsset>();
        asset.SectorAssets = new List<ScriptableObjectRef> { ScriptableObjectRef.GetReferenceImmediate("SECTOR-RESUMED") };
        // A blank configuration is enough here because the sections are written into Data directly
        // rather than generated.
        manager.endlessQuest = new EndlessQuest(new EndlessQuestGenerationParameters { QuestAsset = asset, Configuration = ScriptableObject.CreateInstance<EndlessQuestConfiguration>() });
        for (int i = 0; i < 3; i++)
        {
            var data = new EndlessQuestSectionData { currentSpaceSector = new StaticSectorSection { SectorIndex = i } };
            data.SectorDataBySector.Add(0, data.currentSpaceSector);
            data.MissionsBySector[data.currentSpaceSector] = new SectorMissions();
            data.MissionsBySector[data.currentSpaceSector]["EXPLORE_SECTOR"].Add(new SectionMission());
            manager.endlessQuest.Data.Sections.Add(data);
        }
        // The quest bank is shared state, so only the growth from this count is checked, and the
        // added entries are removed afterwards.
        int banked = CurrentQuestBank.Sections.Count;

        try
        {
            // Loading through sector 2 has to pass sections 0 and 1, and each of the three must be
            // banked exactly once (banked + 3), with the host left on the third section's data.
            manager.LoadUntilSectorIsInLocalSection(2);

            Assert.Equal(banked + 3, CurrentQuestBank.Sections.Count);
            Assert.Same(manager.endlessQuest.Data.Sections[2], session.hostSection.SectionData);
        }
        finally
        {
            // Removes only the entries this test added, leaving whatever was banked before it.
            CurrentQuestBank.Sections.RemoveRange(banked, CurrentQuestBank.Sections.Count - banked);
        }
    }
}
