/*
 * Tests power breakers, NPC roaming, a held tactical scan, the AI director's spawners, HUD
 * extended info, bulletin news, localized text tags and player damage volumes, each on bare
 * components after an engine reset. Two builders supply shared fixtures: switched-on breakers
 * wired into a protected power system on a moving platform, and a spawner whose decision tree
 * splits at intensity 5. Many tests call FixedUpdate, Update or input callbacks themselves instead
 * of waiting for the engine to, so the steps run in an exact, repeatable order.
 */
using System.Collections.Generic;
using Code.UI.BulletinNews;
using Gameplay;
using Gameplay.NPC.AI;
using Gameplay.Power;
using Gameplay.TacticalTargeting;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Ship.Scanning;
using UI.MainHUD;
using UI.ObjectMarker;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// Power breakers (gameplay job 11), NPC roaming (gameplay job 32), the
/// helm's tactical scan (gameplay job 9), the enemy spawn director (gameplay job 36),
/// the HUD shell's extended info (ui-code-client-root job 15), the bulletin news
/// list (ui-code-client-root job 39), localized text's tags (ui-code-client-root job 13), hazard volumes (gameplay job 22).
/// </summary>
[Collection("Engine")]
public class BreakerNpcScanHudTests
{
    /// <summary>
    /// A protected power system on a moving platform with breakers that carry its power type, as
    /// the ship prefab holds them; the next forced break is set out of reach.
    /// </summary>
    static ProtectedPowerSystem MakeProtectedSystem(int breakerCount, out MovingSpacePlatform platform)
    {
        var ship = new GameObject("Ship");
        ship.AddComponent<PhotonView>();
        platform = ship.AddComponent<MovingSpacePlatform>();
        var systemObject = new GameObject("Power");
        systemObject.transform.SetParent(ship.transform);
        systemObject.AddComponent<PhotonView>();
        var system = systemObject.AddComponent<ProtectedPowerSystem>();
        system.PowerBreakerConfig = ScriptableObject.CreateInstance<PowerBreakerConfig>();
        system.PowerBreakerConfig.BreakTime = 1f;
        system.BreakerTemperatureShiftSpeed = new ModifiableFloat(1f);
        // The next forced break is set to 10, well above the 1 that the breaker test expects a
        // breaker to trip at.
        system.NextBreakTemperature = 10f;
        for (int i = 0; i < breakerCount; i++)
        {
            var breaker = new GameObject("Breaker" + i).AddComponent<PowerBreaker>();
            breaker.PowerSystem = system;
            breaker.BreakerDiode = breaker.gameObject.AddComponent<SYSALIN.Client.Ship.Views.Diode>();
            // Each breaker carries the system's own power type and starts on.
            breaker.Powers.Add(system.PowerType);
            breaker.isOn = true;
            system.Breakers.Add(breaker);
        }
        return system;
    }

    [Fact]
    public void ASwitchedOnBreakerHeatsTripsAndCoolsBackOn()
    {
        Engine.Reset();
        var system = MakeProtectedSystem(1, out var platform);
        var breaker = system.Breakers[0];
        // Counts busts so the test can show a trip fires the event exactly once.
        int busted = 0;
        breaker.OnBreakerBusted = new UnityEngine.Events.UnityEvent();
        breaker.OnBreakerBusted.AddListener(() => busted++);

        // Calls FixedUpdate directly until the breaker trips; the bound of 100 only stops a run
        // where it never does.
        for (int i = 0; i < 100 && breaker.isOn; i++)
        {
            system.FixedUpdate();
        }

        Assert.False(breaker.isOn);
        Assert.True(breaker.Cooling);
        Assert.Equal(1f, breaker.Temperature);
        Assert.Equal(1, busted);
        // The tripped breaker's heat puts the platform at the critical overload hazard.
        system.FixedUpdate();
        // The hazard level of 2 is what the test's comment above calls critical.
        Assert.Contains(new HazardCondition(HazardType.PowerOverLoad, 2), platform.HazardConditions);

        // Steps again until cooling puts the breaker back on, with the same guard of 100 steps.
        for (int i = 0; i < 100 && !breaker.isOn; i++)
        {
            system.FixedUpdate();
        }

        Assert.True(breaker.isOn);
        Assert.False(breaker.Cooling);
        // Back on, the breaker has stopped cooling and its temperature is reset to 0.
        Assert.Equal(0f, breaker.Temperature);
    }

    [Fact]
    public void ARoamingNpcFliesTowardsAPointWithinItsRoamDistance()
    {
        Engine.Reset();
        var ai = new GameObject("Npc").AddComponent<NpcAI>();
        // The NPC starts away from the origin, so the distance check below is measured from where
        // it stands.
        ai.transform.position = new Vector3(1000, 0, 0);
        var roam = new BehRoam
        {
            randomDistanceMin = 100f,
            randomDistanceMax = 300f,
            yWaypointMultiplier = 1f,
            moveAction = new ActMoveToPoint(),
            scanAction = new ActScanForTargets(),
        };
        // Inserted at the front so roaming is the behaviour that becomes active.
        ai.InsertBehaviour(0, roam);
        Engine.RunFrames(3);

        Assert.Same(roam, ai.ActiveBehaviour);
        Assert.Equal(NPCState.Roaming, ai.ActiveBehaviour.State);
        float distance = Vector3.Distance(ai.transform.position, roam.moveAction.TargetPoint);
        // The roam point must lie 100 to 300 from the NPC, with 0.1 either side allowed for float
        // rounding.
        Assert.InRange(distance, 99.9f, 300.1f);
        // The move instruction must aim at the same point the move action picked.
        Assert.Equal(roam.moveAction.TargetPoint, roam.moveAction.towardsTargetInstruction.NearTarget);
    }

    [Fact]
    public void HoldingTheScanOnAMarkerScansItsObjectOnlyOnceTheScanTimeHasPassed()
    {
        Engine.Reset();
        var nodeObject = new GameObject("ScanNode");
        nodeObject.AddComponent<PhotonView>();
        var node = nodeObject.AddComponent<ScanNode>();
        var scannerObject = new GameObject("Scanner");
        scannerObject.AddComponent<PhotonView>();
        var scanner = scannerObject.AddComponent<ScanComponent>();
        // The marker ties the looked-at target to the scan node, so scanning the marker scans the
        // node.
        var marker = new OrbitObjectMarker { AssociatedOrbitObject = node };
        var scan = new TacticalScan
        {
            scanComponent = scanner,
            lookedMarker = marker,
            ScanningLoopReference = FMODUnity.EventReference.Find("event:/SFX/ScanLoop"),
            ScanSuccesReference = FMODUnity.EventReference.Find("event:/SFX/ScanSuccess"),
        };

        // Released early: the scan is dropped and nothing is scanned.
        scan.ActionPerformed(default);
        // Pressing starts scanning at once; Update is called by hand after 30 frames so the scan
        // checks its time before release.
        Assert.True(scan.scanning);
        Engine.RunFrames(30);
        scan.Update();
        scan.ActionCanceled(default);
        Assert.False(scan.scanning);
        Assert.False(scanner.IsScanned(node));

        // Held past the scan time: the object is scanned.
        scan.ActionPerformed(default);
        // After 160 frames, past the scan time, one Update completes the scan.
        Engine.RunFrames(160);
        scan.Update();
        Assert.True(scanner.IsScanned(node));
    }

    [Fact]
    public void SwitchingABreakerOnGoesThroughTheMasterAndIsRefusedWhenAllAreOnOrChangesAreBarred()
    {
        Engine.Reset();
        // Two breakers; the second is tripped so there is one to switch back on.
        var system = MakeProtectedSystem(2, out _);
        var tripped = system.Breakers[1];
        tripped.isOn = false;

        // Switching off is allowed at once; switching on when every breaker is on is refused.
        Assert.True(system.RequestBreakerStatusChange(system.Breakers[0], true, false));
        tripped.isOn = true;
        Assert.False(system.RequestBreakerStatusChange(tripped, false, true));
        // Tripped again so the next request has something to switch on.
        tripped.isOn = false;

        // A client asks the master and waits; the master switches it on for everyone through
        // the RPC.
        Assert.False(system.RequestBreakerStatusChange(tripped, false, true));
        // In the offline room this client is the master, so the same request is applied at once
        // through the RPC.
        Rooms.JoinOfflineRoom();
        Assert.True(system.RequestBreakerStatusChange(tripped, false, true));
        Assert.True(tripped.isOn);

        tripped.isOn = false;
        // With breaker changes barred, both switching on and switching off are refused and the
        // breaker stays off.
        system.PowerBreakerConfig.AllowBreakerChange = false;
        Assert.False(system.RequestBreakerStatusChange(tripped, false, true));
        Assert.False(system.RequestBreakerStatusChange(tripped, true, false));
        Assert.False(tripped.isOn);
    }

    /// <summary>
    /// A spawner whose decision tree sends intensity targets up to 5 to one entry and higher ones
    /// to another.
    /// </summary>
    static Spawner MakeSpawner(string name, int targetIntensity, out NodeUnitEntry low, out NodeUnitEntry high)
    {
        // Built inactive so the spawner's handle, intensity, identifier and tree are set before it
        // wakes.
        var spawnerObject = new GameObject(name);
        spawnerObject.SetActive(false);
        spawnerObject.AddComponent<PhotonView>();
        var spawner = spawnerObject.AddComponent<Spawner>();
        spawner.targetSector = new GameSessionSector();
        spawner.spawnHandle = new SpawnHandle();
        spawner.targetIntensity = targetIntensity;
        spawner.Identifier = new ScriptableObjectRef();
        low = new NodeUnitEntry { ObjectRef = new CloneStarObjectRef() };
        high = new NodeUnitEntry { ObjectRef = new CloneStarObjectRef() };
        var tree = new SpawnerProfileTree();
        // Intensities up to 5 take the low entry and higher ones the high entry, for example 3
        // gives low and 8 gives high.
        var root = new SpawnerDecisionTargetIntensity
        {
            TargetIntensity = 5,
            LessOrEqualNode = new SpawnerDecisionResolveUnitEntry { UnitEntry = low },
            AboveNode = new SpawnerDecisionResolveUnitEntry { UnitEntry = high },
        };
        tree.RootNode = root;
        spawner.priorityUnitTrees = new List<SpawnerProfileTree> { tree };
        spawnerObject.SetActive(true);
        return spawner;
    }

    [Fact]
    public void TheDirectorsTickSpawnsWhatEachActiveSpawnersTreePicksForItsIntensity()
    {
        Engine.Reset();
        var director = new GameObject("Director").AddComponent<AIDirector>();
        director.spawners = new List<Spawner>();
        var calm = MakeSpawner("Calm", 3, out var calmLow, out _);
        var fierce = MakeSpawner("Fierce", 8, out _, out var fierceHigh);
        var asleep = MakeSpawner("Asleep", 3, out _, out _);
        // Deactivated after being built, so the director is expected to skip it even though it is
        // registered.
        asleep.gameObject.SetActive(false);
        director.RegisterSpawner(calm);
        director.RegisterSpawner(fierce);
        director.RegisterSpawner(asleep);

        // A single tick must spawn one entry per active spawner, chosen by its own tree.
        director.DirectorTick();

        var calmSpawn = Assert.Single(calm.spawnHandle.spawnEntries);
        Assert.True(calmSpawn.spawned);
        Assert.Same(calm, calmSpawn.entry.Spawner);
        Assert.Same(calmLow.ObjectRef, calmSpawn.entry.ObjectRef);
        var fierceSpawn = Assert.Single(fierce.spawnHandle.spawnEntries);
        Assert.Same(fierce, fierceSpawn.entry.Spawner);
        Assert.Same(fierceHigh.ObjectRef, fierceSpawn.entry.ObjectRef);
        Assert.Empty(asleep.spawnHandle.spawnEntries);
    }

    [Fact]
    public void AScenarioAddingToASpawnersIntensityRaisesItsCurrentTarget()
    {
        Engine.Reset();
        var director = new GameObject("Director").AddComponent<AIDirector>();
        director.spawners = new List<Spawner>();
        var calm = MakeSpawner("Calm", 3, out _, out var calmHigh);
        // The identifier given here is the one the scenario action names below, so the action
        // finds this spawner.
        calm.Identifier = new ScriptableObjectRef { GUID = GUIDUnion.Parse("SPAWNER-CALM") };
        director.RegisterSpawner(calm);

        // Adding 3 to the starting intensity of 3 gives 6, which is above 5, so the tree now picks
        // the high entry.
        new DirectorSetSpawnerIntensity
        {
            SpawnerIdentifier = new ScriptableObjectRef { GUID = GUIDUnion.Parse("SPAWNER-CALM") },
            SelectedOperation = Operation.Add,
            Intensity = new ModifiableInt(3)
        }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        director.DirectorTick();

        Assert.Equal(6, calm.TargetIntensity);
        Assert.Same(calmHigh.ObjectRef, Assert.Single(calm.spawnHandle.spawnEntries).entry.ObjectRef);
    }

    /// <summary>
    /// A HUD element as the HUD document holds one; it records what it was last shown as.
    /// </summary>
    class KeybindHints : HUDElement
    {
        /// <summary>
        /// Records the last value SetDisplay was called with, so the test can see what the HUD
        /// showed.
        /// </summary>
        public bool Shown;

        public override void SetDisplay(bool visibility) => Shown = visibility;
    }

    [Fact]
    public void HoldingExtendedInfoShowsTheKeybindHintsUnlessSomethingElseHoldsThem()
    {
        Engine.Reset();
        var hudObject = new GameObject("MainHUD");
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<MainHUDUI>();
        var hints = new GameObject("Keybinds").AddComponent<KeybindHints>();
        // Registered under the Keybinds slot, which extended info is expected to drive.
        hud.HUDElements[EHUDElement.Keybinds] = hints;

        hud.OnShowExtendedInfoPerformed(default);
        Assert.True(MainHUDUI.ExtendedUIState);
        // Holding the key both activates the hints and shows them.
        Assert.True(hints.Activated);
        Assert.True(hints.Shown);

        hud.OnShowExtendedInfoCanceled(default);
        Assert.False(hints.Activated);
        Assert.False(hints.Shown);

        // While something else holds the hints on, letting go of the key leaves them shown.
        hints.activators.Add(this);
        hud.OnShowExtendedInfoPerformed(default);
        hud.OnShowExtendedInfoCanceled(default);
        // Extended info is off after release, yet the hints stay shown because the other activator
        // still holds them.
        Assert.False(MainHUDUI.ExtendedUIState);
        Assert.True(hints.Shown);
    }

    /// <summary>
    /// Entries that can appear get a criterion for a won quest; the hidden one has an empty
    /// criteria list and is expected never to be picked.
    /// </summary>
    static BulletinNewsEntry MakeNews(string name, bool canAppear)
    {
        var entry = ScriptableObject.CreateInstance<BulletinNewsEntry>();
        entry.name = name;
        entry.gameResultCriteria = new List<GameResultsCriteria>();
        if (canAppear)
        {
            entry.gameResultCriteria.Add(new QuestWonCriteria { isVictory = true });
        }
        return entry;
    }

    [Fact]
    public void WithoutLastGameResultsTheBulletinFillsItsListWithDistinctNewsThatMayAppearTheSameForOneSeed()
    {
        Engine.Reset();
        // No post-game results, so only the generic filler list can supply news.
        PostGameManager.Instance.ServerPostGameResults = null;
        var supplier = new GameObject("Bulletin").AddComponent<BulletinNewsSupplier>();
        var filler = ScriptableObject.CreateInstance<BulletinNewsEntryList>();
        var hidden = MakeNews("Hidden", false);
        filler.newsEntries = new List<BulletinNewsEntry>
        {
            MakeNews("Storm", true), hidden, MakeNews("Trade", true), MakeNews("Election", true), MakeNews("Comet", true),
        };
        supplier.genericFillerNewsList = filler;
        supplier.resultsBasedNewsEntryLists = new List<BulletinNewsEntryList>();
        supplier.wantedNewsEntries = 3;
        bool supplied = false;

        // The seed 42 fixes the pick; the callback shows Init reports back when the news is ready.
        supplier.Init(() => supplied = true, 42);

        Assert.True(supplied);
        Assert.Equal(3, supplier.NewsEntries.Count);
        // Three wanted entries from four that can appear, all distinct, without the hidden one.
        Assert.Equal(3, new HashSet<BulletinNewsEntry>(supplier.NewsEntries).Count);
        Assert.DoesNotContain(hidden, supplier.NewsEntries);
        Assert.True(supplier.NewsAvailable);

        // A second supplier with the same list and seed must pick the same news in the same order,
        // as another client would.
        var otherClient = new GameObject("Bulletin 2").AddComponent<BulletinNewsSupplier>();
        otherClient.genericFillerNewsList = filler;
        otherClient.resultsBasedNewsEntryLists = new List<BulletinNewsEntryList>();
        otherClient.wantedNewsEntries = 3;
        otherClient.Init(() => { }, 42);
        Assert.Equal(supplier.NewsEntries, otherClient.NewsEntries);
    }

    [Fact]
    public void LocalizedTextHasItsCustomTagsTurnedIntoColoursAndGamepadOnlyTextKeptOffTheGamepad()
    {
        Engine.Reset();
        string text = "<emphasize>Hold</emphasize> to <positive>repair</positive><gamepadignore> (mouse)</gamepadignore>";

        string replaced = text.ReplaceTagsInString();

        Assert.Equal("<color=#FFD700>Hold</color> to <color=#00AC4DFF>repair</color> (mouse)", replaced);
        // A string of only spaces comes back empty.
        Assert.Equal(string.Empty, "  ".ReplaceTagsInString());
        // On a gamepad the override text replaces the tag's content; finally puts the keyboard
        // back so later tests don't start on a gamepad.
        CGInput.ActiveDevice = CGInput.InputDevice.Gamepad;
        try
        {
            Assert.Equal("Press A", "<gamepadoverride=Press A>Click</gamepadoverride>".ReplaceTagsInString());
        }
        finally
        {
            CGInput.ActiveDevice = CGInput.InputDevice.Keyboard;
        }
    }

    [Fact]
    public void AHazardVolumeHurtsThePlayerInsideItOncePerInterval()
    {
        Engine.Reset();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        var player = playerObject.AddComponent<LocalPlayer>();
        // The volume is expected to damage the player through this static instance and the HP
        // manager made below.
        LocalPlayer.Instance = player;
        player.HP.MaxHealth = 100;
        player.HP.Health = 100;
        new GameObject("HPManager").AddComponent<PlayerHPManager>();
        var volume = new GameObject("Vent").AddComponent<PlayerDamageVolumeTrigger>();
        volume.damageAmount = 10f;
        volume.damageInterval = 1f;
        int applied = 0;
        volume.OnDamageApplied = new UnityEngine.Events.UnityEvent();
        volume.OnDamageApplied.AddListener(() => applied++);
        var playerCollider = new GameObject("PlayerCollider") { tag = PlayerDamageVolumeTrigger.PLAYER_TAG }.AddComponent<BoxCollider>();
        var crateCollider = new GameObject("Crate").AddComponent<BoxCollider>();

        // The crate lacks the player tag, so 90 frames inside leave health at 100.
        volume.OnTriggerEnter(crateCollider);
        Engine.RunFrames(90);
        Assert.Equal(100, player.HP.Health);

        volume.OnTriggerEnter(playerCollider);
        // 1.5 s inside: hurt once when it came in, once more after the interval.
        Engine.RunFrames(90);
        Assert.Equal(2, applied);
        // Two hits of 10 take health from 100 to 80.
        Assert.Equal(80, player.HP.Health);

        volume.OnTriggerExit(playerCollider);
        // After the player leaves, 120 more frames deal no further damage.
        Engine.RunFrames(120);
        Assert.Equal(80, player.HP.Health);
        // Clears the static instance so later tests don't see this player.
        LocalPlayer.Instance = null;
    }
}
