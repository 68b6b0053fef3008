/*
 * Exercises gameplay and network components in the shared Engine harness: most tests reset the
 * engine, join an offline room, build scene objects by hand with the fields a scene would supply,
 * act, step a fixed number of frames and assert on the resulting state. The Engine collection
 * keeps these tests from running in parallel. Objects whose startup reads their wiring are built
 * inactive, given their references, then activated. The block-list test instead uses the platform
 * service's static block state and waits each asynchronous call to completion.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Quests;
using Photon.Pun;
using PlatformAbstractionLayer;
using ResourceAssets;
using SYSALIN.Game.Scenarios;
using UnityEngine;
using Xunit;
using Random = System.Random;

/// <summary>
/// Run progression's supplies (ui-code-client-root job 45),
/// the hub's ship selection (35), camera shakes (51), hosting a preserved session (9), the block
/// list (7), NPC void rifts (gameplay job 35) and remote emotes (ui 22); and the quest objectives'
/// sector roles that the generators hand to the game (gameplay job 25).
/// </summary>
[Collection("Engine")]
public class HubSessionRiftEmoteTests
{
    [Fact]
    public void AGeneratedObjectiveHasItsSectorAsPrimaryAndStagingSector()
    {
        // Both pairs below use this one sector. The set still holds two entries because each pair
        // has its own Classifier instance, and the count of two asserted at the end depends on
        // that.
        var wreck = new GameSessionSector("Wreck", 1);
        var pairs = new HashSet<(GameSessionSector, Classifier)> { (wreck, new Classifier()), (wreck, new Classifier()) };

        // Single requires that pairs naming the same sector become one objective. The fixed seed
        // keeps any random choice in the generator repeatable.
        var objective = StandardQuestGenerator.CreateStandardQuestObjectives(ScriptableObject.CreateInstance<QuestAsset>(), new Random(3), pairs).Single();

        Assert.Same(wreck, objective.PrimarySector);
        Assert.Same(wreck, objective.StagingSector);
        // Both classifiers of the shared sector end up on that one objective.
        Assert.Equal(2, objective.Classifiers.Count);
    }

    [Fact]
    public void BiomassChangesReachEveryClientAsTheNewTotal()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var session = new GameObject("GameSession");
        session.AddComponent<PhotonView>();
        var tracker = session.AddComponent<GameSessionTracker>();
        // The scene gives the tracker its statistics object.
        tracker._statistics = new GameSessionStatistics();
        // The supplies manager sits on the same object as the PhotonView and the tracker, so its
        // updates go through that view.
        var supplies = session.AddComponent<GameSessionSuppliesManager>();

        supplies.ModifyBiomassCount(5, ResourceChangeBiomass.KillEnemy, GUIDUnion.EMPTY);
        supplies.ModifyBiomassCount(3, ResourceChangeBiomass.KillEnemy, GUIDUnion.EMPTY);
        // One frame lets both changes pass through the offline room before the totals are read.
        Engine.RunFrames(1);

        // 5 + 3 gives the held amount of 8. The statistics total of 13 comes from recording 5
        // after the first change and 8 after the second.
        Assert.Equal(8, supplies.BiomassAmount);
        // A kill records the whole new total each time, not the change.
        Assert.Equal(5 + 8, GameSessionTracker.Statistics.TotalBiomassCollected);
    }

    [Fact]
    public void AShipSelectedInTheHubIsAnnouncedToEveryClient()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A container an earlier test's scene left loaded would be found before this one.
        foreach (var stale in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<ShipLoadoutDataContainer>(ResourceAssets.ResourceAssetContainerBase.LoadedContainers)))
            stale.OnDisable();
        // The container is created only after the stale ones are disabled, so lookups find this
        // one.
        var ships = ScriptableObject.CreateInstance<ShipLoadoutDataContainer>();
        var data = ScriptableObject.CreateInstance<ShipLoadoutData>();
        data.name = "SHIP-SCOUT";
        Assert.True(ships.TryRegisterAsset(data));
        // The asset's name is used as its id string, so parsing the same string yields the key it
        // was registered under.
        var scoutId = GUIDUnion.Parse("SHIP-SCOUT");
        var scout = ships.Get(scoutId);
        var hub = new GameObject("HubShipManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<HubShipManager>();
        ShipLoadoutDataDef announced = null;
        manager.ShipSelectionChanged += ship => announced = ship;

        // The id is passed in array form, which is the shape SelectShip takes.
        manager.SelectShip(scoutId.GetAsArray());
        // One frame lets the selection arrive back through the room before the event and the
        // properties are checked.
        Engine.RunFrames(1);

        Assert.Same(scout, announced);
        Assert.Same(scout, manager.CurrentShipSelected);
        Assert.Equal(scoutId, manager.SelectedShipGuid);
    }

    /// <summary>
    /// Job 35: with no ship picked yet, as on a first join, the hub selects the player's owned ship.
    /// </summary>
    [Fact]
    public void WithNoShipPickedTheHubSelectsTheOwnedShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        foreach (var stale in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<ShipLoadoutDataContainer>(ResourceAssets.ResourceAssetContainerBase.LoadedContainers)))
            stale.OnDisable();
        var ships = ScriptableObject.CreateInstance<ShipLoadoutDataContainer>();
        var data = ScriptableObject.CreateInstance<ShipLoadoutData>();
        data.name = "SHIP-SCOUT";
        Assert.True(ships.TryRegisterAsset(data));
        var scoutId = GUIDUnion.Parse("SHIP-SCOUT");
        // The ship is unlocked before the hub manager exists, so the owned ship is already known
        // when the hub starts.
        new GameObject("PlayerShipManager").AddComponent<PlayerShipManager>().UnlockShip(scoutId);
        var hub = new GameObject("HubShipManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<HubShipManager>();

        // No selection call is made; this frame alone has to produce the choice.
        Engine.RunFrames(1);

        Assert.Same(ships.Get(scoutId), manager.CurrentShipSelected);
    }

    [Fact]
    public void ADelayedCameraShakeArrivesAfterItsDelayEndsAfterItsDurationAndAStopCancelsIt()
    {
        Engine.Reset();
        var camera = new GameObject("Camera").AddComponent<CameraShakeEffectController>();
        var trigger = new GameObject("Blast").AddComponent<CameraShakeEffectTrigger>();
        trigger.shakeId = "blast";
        trigger.delay = 0.2f;
        trigger.duration = 0.5f;

        // The checks below fall before the 0.2 s delay ends, inside the 0.5 s shake, and after
        // both have run, so the frame counts depend on the harness's frame time.
        trigger.TriggerCameraShake();
        Engine.RunFrames(6);
        Assert.Null(camera.GetShakeWithId("blast"));
        Engine.RunFrames(12);
        Assert.NotNull(camera.GetShakeWithId("blast"));
        Engine.RunFrames(36);
        Assert.Null(camera.GetShakeWithId("blast"));

        trigger.TriggerCameraShake();
        trigger.StopCameraShake();
        // Eighteen frames was enough above for the shake to appear, so its absence here shows the
        // stop cancelled the pending delayed shake.
        Engine.RunFrames(18);
        Assert.Null(camera.GetShakeWithId("blast"));
    }

    [Fact]
    public void HostingAPreservedSessionWaitsForTheSessionSceneThenResumesIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        var manager = host.AddComponent<GameSessionManager>();
        var hosted = false;

        GameSessionLoadPromise.HostGameSession(new PreservedGameSession { PreservedQuest = new PreservedQuest() }).Then(() => hosted = true);
        // The promise does not resolve synchronously; hosting waits for the session scene.
        Assert.False(hosted);
        // Two frames are enough for the scene to load and the preserved session to resume.
        Engine.RunFrames(2);

        Assert.True(hosted);
        Assert.True(manager.StartedFromPreserved);
    }

    [Fact]
    public void UnblockingAPlayerWithoutAPlayFabIdUnblocksTheirPlatformId()
    {
        var platformId = new UserID("steam-1001");
        var playFabId = new UserID("PF-1001");
        // Both ids start out blocked, so each assertion shows exactly which one the unblock
        // reached.
        PALService.SetBlock(new BlockUser(true, platformId)).Wait();
        PALService.SetBlock(new BlockUser(true, playFabId)).Wait();
        var sync = new PALBlockListSync();

        // With an empty PlayFab id, the platform id is the one unblocked and the PlayFab block
        // stays.
        sync.UnblockPlayer("", Platform.Windows, platformId).Wait();
        Assert.False(PALService.IsBlocked(platformId));
        Assert.True(PALService.IsBlocked(playFabId));

        // With a PlayFab id, that id is the one unblocked.
        PALService.SetBlock(new BlockUser(true, platformId)).Wait();
        sync.UnblockPlayer("PF-1001", Platform.Windows, platformId).Wait();
        Assert.False(PALService.IsBlocked(playFabId));
        Assert.True(PALService.IsBlocked(platformId));
    }

    [Fact]
    public void AVoidRiftOpensWhenItsJumperChargesPullsInCarryablesAndClosesWhenTheJumpEnds()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The scene's scheduler ticks the rift's repeating damage.
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        // The rift starts inactive so its collider, view, AI and rift component are all in place
        // before any of their startup runs.
        var riftObject = new GameObject("VoidRift");
        riftObject.SetActive(false);
        var riftCollider = riftObject.AddComponent<CapsuleCollider>();
        riftCollider.radius = 40f;
        // The collider starts disabled; the rift enables it once stable, as asserted after
        // opening.
        riftCollider.enabled = false;
        riftObject.AddComponent<PhotonView>();
        // The jump behaviour is given a default reference for its entry object rather than a null
        // one.
        var jump = new Gameplay.NPC.AI.BehJumpToSector { objectToSpawnOnEntryPosition = new ResourceAssets.GameObjectRef() };
        var ai = riftObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        // The jump sits first and the idle behaviour after it in the AI's list.
        ai.InsertBehaviour(0, jump);
        ai.InsertBehaviour(1, new Gameplay.NPC.AI.BehIdle());
        var rift = riftObject.AddComponent<Gameplay.SectorGameplay.VoidRift>();
        rift.riftDamageCollider = riftCollider;
        riftObject.SetActive(true);
        var crate = new GameObject("Crate");
        var crateCollider = crate.AddComponent<BoxCollider>();
        crate.AddComponent<PhotonView>();
        crate.AddComponent<SYSALIN.Objects.CarryableObject>();
        Engine.RunFrames(1);

        // The jump behaviour's steps, as its RunUpdate goes through them.
        jump.ChangeBehaviourStep(Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Charging);
        Engine.RunFrames(1);
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.Opening, rift.State);
        // The opening time in seconds is divided by the frame time to get frames, and 2 more cover
        // the int cast rounding down and the frame where the state changes. For example, 1 s at
        // 0.02 s frames gives 50 + 2 = 52 frames.
        Engine.RunFrames((int)(rift.OpeningDuration / Engine.FrameDeltaTime) + 2);
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.Stable, rift.State);
        Assert.True(riftCollider.enabled);

        // The trigger entry is called directly with the crate's collider.
        rift.OnTriggerEnter(crateCollider);
        Engine.RunFrames(40);
        // Unity's overloaded equality reports a destroyed object as null, so this checks that the
        // crate was pulled in and destroyed.
        Assert.True(crate == null);

        jump.ChangeBehaviourStep(Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Inactive);
        // No frame runs after the step change, so closing and disabling the collider happen within
        // that call.
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.Closing, rift.State);
        Assert.False(riftCollider.enabled);
    }

    [Fact]
    public void AnEmoteSentByAnotherPlayerIsPlayedWithItsVoice()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var emotes = ScriptableObject.CreateInstance<EmoteContainer>();
        var wave = ScriptableObject.CreateInstance<Emote>();
        wave.name = "EMOTE-WAVE";
        wave.customVoice = new[] { new AudioClip() };
        Assert.True(emotes.TryRegisterAsset(wave));
        var character = new GameObject("PlayerCharacter");
        // The character stays inactive until the voice source and ability are wired.
        character.SetActive(false);
        character.AddComponent<PhotonView>();
        var voice = character.AddComponent<EmoteVoicePlayer>();
        voice.voiceSource = character.AddComponent<AudioSource>();
        var ability = new ExpressEmote { voicePlayer = voice };
        var pun = character.AddComponent<ExpressEmotePun>();
        pun.ability = ability;
        character.SetActive(true);
        var played = new List<Emote>();
        ability.OnPlayEmote += (emote, variation) => played.Add(emote);

        // The RPC as it arrives from the emoting player.
        pun.PlayEmote(GUIDUnion.Parse("EMOTE-WAVE"), 0);

        // No frames run, so the emote is applied and its voice started within the RPC call itself.
        Assert.Same(wave, ability.activeEmote);
        Assert.Equal(new[] { wave }, played);
        Assert.True(voice.IsPlaying());
    }

    [Fact]
    public void AStableVoidRiftDamagesAPlayerStandingInIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var table = ScriptableObject.CreateInstance<Gameplay.Damage.DamageTypesTable>();
        table.DamageTypes = new List<Gameplay.Damage.DamageType> { ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>() };
        // A table with one damage type is installed as the current table before the rift can deal
        // damage.
        Gameplay.Damage.DamageTypesTable.Current = table;
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var riftObject = new GameObject("VoidRift");
        riftObject.SetActive(false);
        var riftCollider = riftObject.AddComponent<CapsuleCollider>();
        riftObject.AddComponent<PhotonView>();
        var jump = new Gameplay.NPC.AI.BehJumpToSector { objectToSpawnOnEntryPosition = new ResourceAssets.GameObjectRef() };
        var ai = riftObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        ai.InsertBehaviour(0, jump);
        ai.InsertBehaviour(1, new Gameplay.NPC.AI.BehIdle());
        var rift = riftObject.AddComponent<Gameplay.SectorGameplay.VoidRift>();
        rift.riftDamageCollider = riftCollider;
        rift.damagePerSec = 20f;
        riftObject.SetActive(true);
        var crewman = new GameObject("Crewman");
        // The crewman stays inactive until health, locomotion and the player are linked both ways.
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>();
        var crewmanCollider = crewman.AddComponent<CapsuleCollider>();
        var locomotion = crewman.AddComponent<CustomCharacterLocomotion>();
        crewman.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewman.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewman.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewman.transform);
        // Health starts at 100, the baseline the final assertion compares against.
        crewman.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewman.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = crewman.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        player.characterHealth = health;
        health._player = player;
        crewman.AddComponent<Gameplay.Perks.PlayerPerkLoader>();
        crewman.SetActive(true);
        Engine.RunFrames(1);

        jump.ChangeBehaviourStep(Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Charging);
        // This uses the same frame calculation as the previous rift test, with one extra frame of
        // margin.
        Engine.RunFrames((int)(rift.OpeningDuration / Engine.FrameDeltaTime) + 3);
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.Stable, rift.State);
        rift.OnTriggerEnter(crewmanCollider);
        // One second of frames plus two gives at least one tick of the 20 per second damage.
        Engine.RunFrames((int)(1f / Engine.FrameDeltaTime) + 2);

        Assert.True(health.currentHealth < 100f);
    }
}
