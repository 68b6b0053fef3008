/*
 * Drives the astral map end to end through engine frames. The main test builds the run's route and
 * quest in static session data, a ship's void jump system, a powered terminal and the map in a
 * scene of its own. It then switches the game loop to Run and checks the map's sector list, the
 * picked sector and the jump destination the map writes. Clicks go through a shared helper as
 * pooled UI events. A second test checks that a map which disabled itself in Start can be
 * destroyed while exceptions are rethrown.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Gameplay;
using Gameplay.Quests;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship.Modules;
using UI.AstralMap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The astral map (UI job 37) on its own layout, from the game-state change to the void drive's
/// destination.
/// </summary>
[Collection("Engine")]
public class AstralMapTests
{
    /// <summary>
    /// Sends one click to an element as the UI would, so the element's registered click handlers
    /// run during the call.
    /// </summary>
    private static void Click(VisualElement target)
    {
        // The using block disposes the pooled event after dispatch, which hands it back to the
        // pool.
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            // The event must name the element as its target to reach that element's handlers.
            evt.target = target;
            target.SendEvent(evt);
        }
    }

    // Job 37: on the game-state change the map lays out the run's route in the quest's system;
    // picking a sector and its action sets it as the void drive's destination on the route.
    [Fact]
    public void TheAstralMapShowsTheRouteAndSetsThePickedSectorAsTheJumpDestination()
    {
        // The reset clears engine state left by earlier tests, and the offline room exists before
        // any object with a Photon view is created.
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var system = ScriptableObject.CreateInstance<SolarSystem>();
        // Every sector definition is parented to the same solar system, so all three route sectors
        // belong to one system.
        GameSessionSector Sector(string name, int index)
        {
            var definition = ScriptableObject.CreateInstance<Sector>();
            definition.ParentSolarSystem = system;
            return new GameSessionSector(name, index, definition);
        }
        // The map reads the route from this static session, so it is filled before any component
        // starts.
        GameSessionDataManager.ActiveSession = new GameSessionDataManager.SessionData();
        var route = GameSessionDataManager.ActiveSession.Route.SectorCollection;
        route.Sectors.AddRange(new[] { Sector("Here", 0), Sector("Outpost", 1), Sector("Gate", 2) });
        // Gate's definition becomes the system's exit, which the map is expected to resolve back
        // to the route's third sector.
        system.ExitSector = route.Sectors[2].Definition;
        // Each route sector gets a void twin with the same index, named "Void " plus its name,
        // e.g. "Void Outpost" at index 1.
        route.VoidSectors.AddRange(route.Sectors.Select(s => new GameSessionSector("Void " + s.SectorName, s.SectorIndex) { SectorType = SectorTypes.Void }));
        var quest = new Quest();
        // The quest's only objective lies in Here, the sector the ship jumps from.
        quest.objectivesLibrary.AddObjective(new Objective { primarySector = route.Sectors[0] });
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession { ActiveQuest = quest };

        var shipObject = new GameObject("Ship");
        // The ship stays inactive while its fields are wired, so its components see them set when
        // it wakes.
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 3701;
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.FromSector = route.Sectors[0];
        shipObject.SetActive(true);

        var terminal = new GameObject("AstralTerminal");
        terminal.SetActive(false);
        terminal.AddComponent<PhotonView>();
        var module = terminal.AddComponent<TerminalModule>();
        module.PowerDrain = terminal.AddComponent<Gameplay.Power.PowerDrain>();
        module.DefectSystem = terminal.AddComponent<Gameplay.Defects.DefectSystem>();
        var mediator = terminal.AddComponent<TerminalModuleMediator>();
        mediator.powerSwitch = new GameObject("PowerSwitch").AddComponent<SwitchClicker>();
        mediator.clicker = new GameObject("Screen").AddComponent<ClickerInteractable>();
        terminal.SetActive(true);

        var screen = new GameObject("AstralMap");
        // The map goes to a scene of its own; the second test shows that a map left in the active
        // scene disables itself in Start.
        SceneManager.MoveGameObjectToScene(screen, SceneManager.CreateScene("AstralMapScene"));
        screen.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/AstralMap/AstralMapController.uxml");
        var map = screen.AddComponent<AstralMapController>();
        map.UIDoc = screen.GetComponent<UIDocument>();
        map.QuestProgressionMarker = VisualTreeAsset.Load("src/TallyScreenUIController.QuestProgressionItem.uxml");
        map.Terminal = mediator;
        map._powerDrain = module.PowerDrain;
        map._astralTable = new GameObject("AstralTable").AddComponent<AstralTableUI>();
        map._previewController = new GameObject("Preview").AddComponent<AstralMapModelPreviewController>();
        map.positionConfig = new AstralMapController.AstralSectorPositionConfig
        {
            rangeExtraIndex = 10,
            AnchorAngleRange = new Vector2(0, 180),
            DistanceRangeMin = new Vector2(0, 30),
            DistanceFromSunMultiplier = 1,
        };
        // One frame lets the map and the other components start before the game state changes.
        Engine.RunFrames(1);

        // Entering Run is the game-state change on which the map lays out the route; six frames
        // give it time to build the selector.
        GameLoopState.Begin().SetState(new GameLoopState.Run());
        Engine.RunFrames(6);

        VisualElement selector = map.UIDoc.rootVisualElement.Q("selector-container");
        // The labels expected are Here twice, then Outpost and Gate, in route order.
        Assert.Equal(new[] { "Here", "Here", "Outpost", "Gate" }, selector.Query<Label>().ToList().Select(l => l.text));
        Assert.Same(route.Sectors[2], map._exitSector);

        // Picking Outpost must show it in the objective header before its action button is
        // clicked.
        Click(selector.Q("Outpost"));
        Assert.Equal("Outpost", map.UIDoc.rootVisualElement.Q<Label>("objective-header").text);
        Click(map.UIDoc.rootVisualElement.Q<Button>("objective-action"));

        // The pick is expected in three places: index 1 in the session route, Outpost as the jump
        // system's destination, and a Selected state on Outpost's objective.
        Assert.Equal(1, GameSessionDataManager.ActiveSession.Route.DestinationSectorIndex);
        Assert.Same(route.Sectors[1], jumpSystem.DestinationSector);
        Assert.Equal(UIObjective.MapObjectState.Selected, map.GetObjective(route.Sectors[1]).State);

        // Switching to a section that holds Outpost must update the progression panel's name
        // label.
        var section = new GameSessionSection();
        section.sectors.Add(route.Sectors[1]);
        GameSession.Instance.SetNextSection(section);
        GameSession.Instance.SwitchToNextSection();
        Assert.Equal("Outpost", map._progressionPanel.Q<Label>("name").text);
        // Ends the game loop state begun above, so later tests start without it.
        GameLoopState.End();
    }

    // A map left in the active scene disables itself in Start; destroying it then throws nothing.
    [Fact]
    public void AMapThatDisabledItselfIsDestroyedWithoutAFault()
    {
        Engine.Reset();
        var screen = new GameObject("AstralMap");
        screen.AddComponent<AstralMapController>();
        // One frame runs Start, which is expected to deactivate the object because it stays in the
        // active scene.
        Engine.RunFrames(1);
        Assert.False(screen.activeSelf);

        // With rethrowing on, any exception during destruction fails the test; the finally block
        // turns it off again so later tests report exceptions as usual.
        Engine.RethrowExceptions = true;
        try
        {
            Object.DestroyImmediate(screen);
        }
        finally
        {
            Engine.RethrowExceptions = false;
        }
    }
}
