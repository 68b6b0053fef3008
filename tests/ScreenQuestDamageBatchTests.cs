/*
 * Drives five flows end to end. SettingScreen applies a loaded SettingsModel to Screen,
 * QualitySettings and Application. SurvivorQuestGenerator builds a sector sequence from a
 * QuestAsset's sectors. QuestManager sets an objective's state and fails a quest, and
 * HubQuestManager announces a selected quest. ProjectileDamageDistributor holds damage until it is
 * sent on. The networked tests first join an offline Photon room, then let Engine.RunFrames
 * advance a frame before checking results that pass through PhotonViews. Registrations shared with
 * other tests, such as the spawn sector and the failure handler, are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Quests;
using PELRENIX.DothCore.Assets;
using Gameplay.Hub;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Game.Scenarios;
using UnityEngine;
using Xunit;

/// <summary>
/// Applying the screen settings (ui-code-client-root job 11),
/// the survivor quest's generation (gameplay job 25), the quest manager's objective and failure
/// messages (gameplay job 26), the hub's quest selection (gameplay job 27) and projectile damage
/// batched to the host (ui-code-client-root job 47).
/// </summary>
[Collection("Engine")]
public class ScreenQuestDamageBatchTests
{
    /// <summary>
    /// A list setting as the settings asset holds it, on its first choice.
    /// </summary>
    static StringListSetting Choices(List<string> values) => new StringListSetting
    {
        choices = values.AsReadOnly(),
        defaultValue = values[0],
        mementoValue = values[0],
        currentValue = values[0],
    };

    [Fact]
    public void LoadedScreenSettingsPutTheWindowModeVsyncAndFrameCapOnTheScreen()
    {
        Engine.Reset();
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        // Starting in FullScreenFullScreenWindow makes the later Windowed result an actual change
        // of mode.
        var screen = new SettingScreen { _resolutionsAndRefreshRates = new ResolutionsAndRefreshRates() };
        // In the order of the ID_ slots: monitor, screen mode, vsync, resolution, refresh rate, frame cap.
        screen.settings.AddRange(new ISetting[]
        {
            Choices(new List<string> { "" }),
            Choices(SettingScreen.ScreenModeStrings),
            Choices(SettingScreen.VsyncModes),
            Choices(new List<string> { "" }),
            Choices(new List<string> { "" }),
            new IntSetting(90, 30, 240, true),
        });
        // Load and SetAsMemento run on the starting choices before the model is loaded. The frame
        // cap row is an IntSetting of 90 within 30 to 240.
        screen.Load();
        screen.SetAsMemento();

        // ScreenMode 0 is expected to give Windowed. The fixed-limit vsync option is expected to
        // leave vSyncCount at 0 and apply the 90 cap as targetFrameRate. Two frames pass before
        // the checks.
        screen.Load(new SettingsModel { Monitor = 0, ScreenMode = 0, VSync = SettingScreen.VSYNC_OPTION_FIXED_LIMIT });
        Engine.RunFrames(2);

        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(90, Application.targetFrameRate);
        Assert.True(ResolutionOverrider.cache.IsOverriding);
        // The selected resolution row must read the current resolution as width "x" height, for
        // example 1920x1080.
        Assert.Equal(Screen.currentResolution.width + "x" + Screen.currentResolution.height, screen.Resolution.ListValues[screen.Resolution.Index]);
    }

    [Fact]
    public void ASurvivorQuestStartsInTheSpawnSectorThenVisitsDistinctListedSectors()
    {
        Engine.Reset();
        // Four sectors named SECTOR-A to SECTOR-D are registered in the location container, and
        // the quest asset refers to each of them by name.
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var asset = ScriptableObject.CreateInstance<QuestAsset>();
        asset.SectorAssets = new List<ScriptableObjectRef>();
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C", "SECTOR-D" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            Assert.True(locations.TryRegisterAsset(sector));
            asset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        // Without a spawn sector no quest can start.
        Assert.Throws<Exception>(() => SurvivorQuestGenerator.Create(asset, 7));

        // The spawn sector is registered with DyLoader only for the second Create, and it is
        // unregistered in finally so later tests do not find it.
        var spawn = new SpawnSector();
        DyLoader.instance.Register(spawn);
        try
        {
            // Seed 7. The spawn sector is expected both as currentSector and as the first entry of
            // the sequence. It is followed by questSectorCount distinct SECTOR- sectors, indexed
            // 1, 2 and 3.
            var quest = SurvivorQuestGenerator.Create(asset, 7);

            Assert.Same(spawn, quest.currentSector);
            Assert.Same(spawn, quest.sectorSequence[0]);
            var visited = quest.sectorSequence.Skip(1).Select(sector => sector.Definition.name).ToList();
            Assert.Equal(SurvivorQuestGenerator.questSectorCount, visited.Count);
            Assert.Equal(visited.Count, visited.Distinct().Count());
            Assert.All(visited, name => Assert.StartsWith("SECTOR-", name));
            Assert.Equal(new[] { 1, 2, 3 }, quest.sectorSequence.Skip(1).Select(sector => sector.Index));
        }
        finally
        {
            DyLoader.instance.Unregister(spawn);
        }
    }

    [Fact]
    public void TheQuestManagerSetsAnObjectivesStateAndFailsTheQuestOnEveryClient()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var objectiveAsset = ScriptableObject.CreateInstance<ObjectiveData>();
        objectiveAsset.assetGuid = GUIDUnion.Parse("OBJECTIVE-SALVAGE");
        var staging = new GameSessionSector("Staging", 0);
        var primary = new GameSessionSector("Wreck", 1);
        // The objective's sectors run staging, primary, ..., off-world.
        var objective = new Objective { Asset = objectiveAsset, ObjectiveSectors = new List<GameSessionSector> { staging, primary } };
        var questAsset = ScriptableObject.CreateInstance<QuestAsset>();
        questAsset.assetGuid = GUIDUnion.Parse("QUEST-SURVIVOR");
        var quest = new Quest { Asset = questAsset };
        quest.objectivesLibrary.AddObjective(objective);
        // The quest is handed to the QuestManager only through this GameSessionManager's
        // GameSession as its ActiveQuest.
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession { ActiveQuest = quest };
        var managerObject = new GameObject("QuestManager");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<QuestManager>();
        Quest failed = null;
        Action<Quest> onFailed = q => failed = q;
        // The handler is kept in a variable so that finally can unsubscribe the same delegate from
        // the static OnQuestFailed event.
        QuestManager.OnQuestFailed += onFailed;
        try
        {
            // Both the state change and the failure are read only after a frame has run, not
            // straight after the call.
            manager.SetQuestObjectiveState(objective, ObjectiveState.Waiting, false);
            Engine.RunFrames(1);
            Assert.Equal(ObjectiveState.Waiting, objective.State);

            manager.FailQuest();
            Engine.RunFrames(1);
            Assert.True(quest.HasFailed);
            Assert.Same(quest, failed);
        }
        finally
        {
            QuestManager.OnQuestFailed -= onFailed;
        }
    }

    [Fact]
    public void AQuestSelectedInTheHubIsAnnouncedAsAFreshStart()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<HubQuestManager>();
        QuestAssetRef announced = null;
        var startType = HubQuestManager.SessionStartType.None;
        // The handler records the announced quest and its start type; the seed is not checked.
        manager.OnNewQuestSelected += (quest, type, seed) => { announced = quest; startType = type; };
        Engine.RunFrames(1);

        var questId = GUIDUnion.Parse("QUEST-SURVIVOR");
        // Selecting the quest is expected to announce it with SessionStartType.Fresh and to leave
        // SelectedQuest on the same GUID.
        manager.SelectQuest(questId);
        Engine.RunFrames(1);

        Assert.Equal(questId, announced.GUID);
        Assert.Equal(HubQuestManager.SessionStartType.Fresh, startType);
        Assert.Equal(questId, manager.SelectedQuest.GUID);
    }

    [Fact]
    public void ProjectileDamageIsBatchedPerTargetAndAppliedByTheHost()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var character = new GameObject("PlayerCharacter");
        var health = character.AddComponent<CustomCharacterHealth>();
        health.CharacterAttribute = new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100f);
        var actor = PhotonNetwork.LocalPlayer.ActorNumber;
        // The local player's TagObject holds the health component. The distributor is given only
        // actor numbers, so the damage is expected to reach the health through this player.
        PhotonNetwork.LocalPlayer.TagObject = health;
        var distributorObject = new GameObject("ProjectileDamageDistributor");
        distributorObject.AddComponent<PhotonView>();
        var distributor = distributorObject.AddComponent<ProjectileDamageDistributor>();
        distributor.sourcePhotonId = actor;

        // Two hits of 10 and 15 on the same actor stay collected, and health remains 100. After
        // SendCollectedDamageData and one frame, health is 100 − 25 = 75 and DamageData is empty.
        distributor.SendDamageToHost(10f, actor, actor);
        distributor.SendDamageToHost(15f, actor, actor);
        Assert.Equal(100f, health.CharacterAttribute.Value);

        distributor.SendCollectedDamageData();
        Engine.RunFrames(1);

        Assert.Equal(75f, health.CharacterAttribute.Value);
        Assert.Empty(distributor.DamageData);
    }
}
