using System;
using System.Collections.Generic;
using Gameplay;
using Gameplay.Hub;
using Gameplay.Mutators;
using Gameplay.Quests;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.Scenarios.Conditions;
using SYSALIN.Space;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Gameplay jobs 26, 27, 28 and 40: a failed quest heard by the quest's own classifiers, the
/// run's mutators taken up when the session loads its quest, the mutator menu's picks synced
/// through the hub, and a parent stat collection's mods handed on to its children.
/// </summary>
[Collection("Engine")]
public class QuestFailMutatorsStatsTests
{
    /// <summary>A source of modifiers, as a ship's enhancement would be.</summary>
    public class ShipSource : IModifierSource
    {
    }

    /// <summary>
    /// The session's quest as GameSession.LoadQuest makes it from a survivor quest asset that the
    /// quest container and the loader hold; the asset is set up by the caller first.
    /// </summary>
    static void LoadQuest(GameSession session, string questName, Action<QuestAsset> setUp)
    {
        SectorController.ExitSector();
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var questAsset = ScriptableObject.CreateInstance<QuestAsset>();
        questAsset.name = questName;
        questAsset.SectorAssets = new List<ScriptableObjectRef>();
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            locations.TryRegisterAsset(sector);
            questAsset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        setUp(questAsset);
        QuestAssetContainer.Instance.TryRegisterAsset(questAsset);
        var spawn = new SpawnSector();
        var challenge = new ChallengeSector();
        var loader = PELRENIX.DothCore.Assets.DyLoader.instance;
        loader.Register(questAsset);
        loader.Register(spawn);
        loader.Register(challenge);
        try
        {
            var questObject = new GameObject("SurvivorQuestManager");
            questObject.AddComponent<PhotonView>();
            var survivor = questObject.AddComponent<SurvivorQuestManager>();
            survivor.Quests.Add(GUIDUnion.Parse(questName).GetAsQuestRef());
            session.activeQuestManager = survivor;
            session.AvailableSectors[0] = spawn;

            session.LoadQuest();
        }
        finally
        {
            loader.Unregister(questAsset);
            loader.Unregister(spawn);
            loader.Unregister(challenge);
        }
    }

    static Mutator MakeMutator(string name)
    {
        var mutator = new GameObject(name).AddComponent<Mutator>();
        mutator.GUID = GUIDUnion.Parse(name);
        MutatorContainer.Instance.TryRegisterAsset(mutator);
        return mutator;
    }

    // Job 26: the scenario's FailQuest action fails the quest through the quest manager on every
    // client, so the quest's own classifier (taken up when the session loaded the quest) hears
    // QuestFailed, and the game still ends in defeat.
    [Fact]
    public void TheFailQuestActionFailsTheSessionsQuestAndItsQuestFailedClassifierFires()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        var game = gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var managerObject = new GameObject("QuestManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<QuestManager>();
        var session = new GameSession();
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = session;
        Engine.RunFrames(2);
        var onFailure = ScriptableObject.CreateInstance<ClassifierData>();
        onFailure.classifier = new Classifier { Id = "ON-FAILURE", startActive = true, TriggerCondition = new QuestFailed() };
        try
        {
            LoadQuest(session, "QUEST-FAILABLE", asset => asset.ClassifierAssets = new List<ClassifierData> { onFailure });
            Assert.Same(session.ActiveQuest, onFailure.scenarioOwner);
            Assert.False(onFailure.classifier.HasBeenInvoked);

            new FailQuest().Invoke(new Classifier.ClassifierContext());
            Engine.RunFrames(1);

            Assert.True(session.ActiveQuest.HasFailed);
            Assert.True(onFailure.classifier.HasBeenInvoked);
            Assert.Equal(SYSALIN.Game.ClientGameState.Ended, game.GameState);
        }
        finally
        {
            onFailure.classifier.Deactivate();
            SectorController.ExitSector();
        }
    }

    // Job 27: the session loading its quest takes up its starting mutators (the crew's picks) and
    // the mutators the quest forces, each once, found by their ids in the mutator container.
    [Fact]
    public void LoadingTheQuestActivatesTheStartingAndTheForcedMutatorsOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var picked = MakeMutator("MUTATOR-PICKED");
        var forced = MakeMutator("MUTATOR-FORCED");
        var session = new GameSession(null, new List<GUIDUnion> { picked.GUID, forced.GUID }, null);
        try
        {
            LoadQuest(session, "QUEST-MUTATED", asset => asset.ForcedMutators = new List<MutatorRef> { new MutatorRef { GUID = forced.GUID } });

            Assert.Equal(new[] { forced }, session.ActiveQuest.Mutators);
            Assert.Equal(new[] { picked, forced }, session.ActiveMutators);
        }
        finally
        {
            SectorController.ExitSector();
        }
    }

    // Job 28: ticking a mutator in the mutator menu adds it to the hub's selection (with its
    // events), unticking takes it out again.
    [Fact]
    public void TickingAMutatorInTheMenuSelectsItInTheHub()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hub = new GameObject("HubMutatorManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<HubMutatorManager>();
        var guid = GUIDUnion.Parse("MUTATOR-SWARM");
        var table = ScriptableObject.CreateInstance<MutatorDataTable>();
        table.Mutators.Add(new MutatorDataTable.Entry { Guid = guid, Data = ScriptableObject.CreateInstance<MutatorData>() });
        MutatorDataTable.Current = table;
        var quest = ScriptableObject.CreateInstance<QuestAsset>();
        quest.MaxMutatorsCount = 3;
        MainSingleton.Instance.QuestManager.ActiveQuestAsset = quest;
        var menu = new MutatorsSelectionMenu
        {
            _selectedMutatorsList = new MutatorsElementListVE(),
            _mutatorsSelectedLabel = new Label(),
        };
        var added = new List<GUIDUnion>();
        var removed = new List<GUIDUnion>();
        manager.OnMutatorAdded += added.Add;
        manager.OnMutatorRemoved += removed.Add;
        try
        {
            var document = new GameObject("GalaxyMap").AddComponent<UIDocument>();
            var toggle = menu.MakeMutatorEntry(document.rootVisualElement, guid, new MutatorRef { GUID = guid });

            toggle.value = true;
            Assert.Equal(new[] { guid }, manager.SelectedMutators);
            Assert.Equal(new[] { guid }, added);
            Assert.True(menu.IsMutatorSelected(guid));

            toggle.value = false;
            Assert.Empty(manager.SelectedMutators);
            Assert.Equal(new[] { guid }, removed);
            Assert.False(menu.IsMutatorSelected(guid));
        }
        finally
        {
            MainSingleton.Instance.QuestManager.ActiveQuestAsset = null;
            MutatorDataTable.Current = null;
        }
    }

    // Job 40: mods applied to a parent collection reach its children, each child keeping the
    // ones its own tags allow; a child registered later takes the parent's mods, and removing
    // the source takes them off everywhere.
    [Fact]
    public void AParentsModsReachItsChildrenThatCarryTheirTags()
    {
        Engine.Reset();
        var weapon = ScriptableObject.CreateInstance<CsTag>();
        var ship = new StatTagCollection { runtimeTags = new List<CsTag>() };
        var turret = new StatTagCollection { runtimeTags = new List<CsTag> { weapon } };
        var hull = new StatTagCollection { runtimeTags = new List<CsTag>() };
        var turretDamage = new ModifiableFloat(10f);
        turret.RegisterStat((int)StatType.HullPoints, ref turretDamage);
        var hullPoints = new ModifiableFloat(100f);
        hull.RegisterStat((int)StatType.HullPoints, ref hullPoints);
        ship.RegisterChildCollection(turret);
        var source = new ShipSource();
        var mod = new StatMod
        {
            Mod = new FloatModifier { Amount = 5f },
            Type = (int)StatType.HullPoints,
            TagConfiguration = new ModTagConfiguration { RequiredTags = new[] { weapon } },
        };
        mod.SetSource(source);

        ship.ApplyModifier(mod);
        Assert.Contains(mod, ship.InactiveModifiers);
        Assert.Equal(15f, turretDamage.Value);

        ship.RegisterChildCollection(hull);
        Assert.Contains(mod, hull.InactiveModifiers);
        Assert.Equal(100f, hullPoints.Value);

        ship.RemoveModifier(source);
        Assert.Equal(10f, turretDamage.Value);
        Assert.Empty(turret.ActiveModifiers);
        Assert.Empty(hull.InactiveModifiers);
    }

    [Fact]
    public void AnIntBoostShowsAPlusAndAReductionAMinus()
    {
        Assert.Equal("+12", new IntModifier { Type = ModifierType.Boost }.FormattedValue(4, 3));
        Assert.Equal("-12", new IntModifier { Type = ModifierType.Reduction }.FormattedValue(4, 3));
    }
}
