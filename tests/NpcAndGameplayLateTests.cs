/*
 * Exercises NPC AI behaviours, boss abilities, atmosphere, stat tags, level scaling, quests,
 * mutators, hub countdown and spawner cleanup by building scene objects in code, stepping the
 * shared Engine frame by frame and asserting on the state that results. Every fact begins with
 * Engine.Reset, and most then build crafts through CreateCraft, attach an NpcAI through CreateNpc
 * and run one frame before issuing commands, so the components have started before anything is
 * asked of them. Timing checks either step Engine.RunFrames in bounded loops or use RunUntil to
 * reach a given Time.time. Network cases write through one PhotonStream and read the resulting
 * array into a second, identically built object. The Collection attribute places the class in
 * xunit's "Engine" collection, so its facts do not run in parallel with other members of that
 * collection.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 21-40 through the game's own classes as a scene holds them: the NPC AI routing
/// commands by their kind and passing signals to its behaviours, the NPC flying under its movement
/// controller, its abilities, and the other late gameplay jobs.
/// </summary>
[Collection("Engine")]
public class NpcAndGameplayLateTests
{
    /// <summary>
    /// Builds a craft of type T on a fresh GameObject at the given world position; the PhotonView
    /// is added first, so it is already on the object when the craft component is attached.
    /// </summary>
    private static T CreateCraft<T>(string name, Vector3 position) where T : OrbitObject
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        var craft = go.AddComponent<T>();
        craft.transform.position = position;
        return craft;
    }

    /// <summary>
    /// Attaches an NpcAI to the body's object and inserts the behaviours at indices 0, 1, 2 … in
    /// argument order, so the first argument sits at index 0; every caller here passes BehIdle
    /// last.
    /// </summary>
    private static NpcAI CreateNpc(OrbitObject body, params BaseBehaviour[] behaviours)
    {
        var ai = body.gameObject.AddComponent<NpcAI>();
        for (int i = 0; i < behaviours.Length; i++)
        {
            ai.InsertBehaviour(i, behaviours[i]);
        }
        return ai;
    }

    // Job 30: each command goes to the behaviour its kind names, in priority order; one no
    // behaviour takes leaves the NPC as it is; a hit on the NPC reaches the active behaviour as a
    // signal, and the escort turns on the attacker.
    [Fact]
    public void CommandsGoToTheBehaviourOfTheirKindAndAHitReachesTheEscortAsASignal()
    {
        Engine.Reset();
        var escort = new BehEscort();
        var investigate = new BehInvestigate();
        var approach = new BehApproachTarget();
        var npc = CreateCraft<SpaceCraft>("Npc", Vector3.zero);
        // The escort's attack is checked later, so the craft carries an NpcShooter like the other
        // armed NPCs in this class.
        npc.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        var ai = CreateNpc(npc, escort, investigate, approach, new BehIdle());
        var friend = CreateCraft<SpaceCraft>("Friend", new Vector3(0, 0, 200));
        var raider = CreateCraft<SpaceCraft>("Raider", new Vector3(400, 0, 0));
        // One frame lets the new components start before any command is sent; each case below
        // follows the same order.
        Engine.RunFrames(1);

        // The attack order skips the escort and the investigate behaviour, although both sit
        // before it, and lands on the approach behaviour, which shows routing goes by command kind
        // rather than by list position alone.
        Assert.True(ai.ExecuteCommand(new CommandAttack(raider)));
        Assert.Same(approach, ai.ActiveBehaviour);
        Assert.True(ai.ExecuteCommand(new CommandInvestigate(new Vector3(50, 0, 0))));
        Assert.Same(investigate, ai.ActiveBehaviour);
        // No behaviour takes a wait order: ExecuteCommand returns false and the active behaviour
        // stays the investigate one set just before.
        Assert.False(ai.ExecuteCommand(new CommandWait(5)));
        Assert.Same(investigate, ai.ActiveBehaviour);

        Assert.True(ai.ExecuteCommand(new CommandEscort(friend)));
        Assert.Same(escort, ai.ActiveBehaviour);
        // The raider is passed as the source of a 5-point hit while the escort is active; the
        // assertion after it shows the signal reached the escort and set its attack action's
        // target.
        npc.ApplyHitDamage(5f, raider, null, npc.transform.position, Quaternion.identity);
        Assert.Same(raider, escort.attackAction.Target);
    }

    // Job 32: the roaming NPC flies under its movement controller, turning towards and closing
    // on the point it picked.
    [Fact]
    public void ARoamingNpcTurnsAndFliesTowardsItsRoamPoint()
    {
        Engine.Reset();
        // A fixed seed makes the roam point the behaviour picks the same on every run, so the
        // distance checks below are repeatable.
        Random.InitState(11);
        var npc = CreateCraft<SpaceCraft>("Npc", new Vector3(1000, 0, 0));
        var roam = new BehRoam
        {
            randomDistanceMin = 250f,
            randomDistanceMax = 300f,
            yWaypointMultiplier = 1f,
            moveAction = new ActMoveToPoint(),
            scanAction = new ActScanForTargets(),
        };
        // The NpcAI is added by hand instead of through CreateNpc so its MovementController can be
        // set before the roam behaviour is inserted.
        var ai = npc.gameObject.AddComponent<NpcAI>();
        ai.MovementController = new MovementControllerHumanlike
        {
            MaxSpeed = 40f,
            Acceleration = 20f,
            MaxAngularVelocity = 90f,
            AngularVelocityAcceleration = 90f,
        };
        ai.InsertBehaviour(0, roam);
        // Two frames give the roam behaviour time to pick its point and hand it to the move
        // action, whose TargetPoint is read next.
        Engine.RunFrames(2);
        Vector3 point = roam.moveAction.TargetPoint;
        float startDistance = Vector3.Distance(npc.transform.position, point);
        // The bounds are the randomDistanceMin and randomDistanceMax of 250 and 300, widened by
        // 0.1 on each side to allow for float rounding.
        Assert.InRange(startDistance, 249.9f, 300.1f);

        // Steps ten frames at a time, at most 600 frames in all, and stops as soon as Time.time
        // reaches 5 seconds.
        for (int i = 0; i < 60 && Time.time < 5f; i++)
        {
            Engine.RunFrames(10);
        }

        // An unchanged point shows the roam behaviour did not pick a new one while still on its
        // way.
        Assert.Equal(point, roam.moveAction.TargetPoint);
        // The craft must have closed at least 30 units; with a start distance of 280 it has to end
        // nearer than 250.
        Assert.True(Vector3.Distance(npc.transform.position, point) < startDistance - 30f);
        // The forward axis must point within 60 degrees of the remaining direction to the point,
        // showing the craft turned towards it and did not just drift.
        Assert.True(Vector3.Angle(npc.transform.forward, point - npc.transform.position) < 60f);
    }

    /// <summary>
    /// Creates the ability module on its own child object of the ship; abilityId is the number the
    /// phase setups list in AbilityIndices, which is how the cast behaviour finds this module.
    /// </summary>
    private static NpcAbilityModule AddAbilityModule(OrbitObject ship, int abilityId, BaseNpcAbility ability)
    {
        var module = new GameObject("Ability" + abilityId).AddComponent<NpcAbilityModule>();
        module.transform.SetParent(ship.transform);
        module.abilityId = abilityId;
        module.Ability = ability;
        return module;
    }

    /// <summary>
    /// Steps single frames until Time.time reaches the given time; when that time has already
    /// passed, no frame runs.
    /// </summary>
    private static void RunUntil(float time)
    {
        while (Time.time < time)
        {
            Engine.RunFrame();
        }
    }

    // Job 33: the boss casts the current phase's ability module once its cooldown allows, the
    // ability runs its duration and ends, and a phase transition switches to the next phase's set.
    [Fact]
    public void ABossCastsItsPhasesAbilitiesInTurnAndAPhaseTransitionChangesTheSet()
    {
        Engine.Reset();
        var boss = CreateCraft<SpaceCraft>("Boss", Vector3.zero);
        var raider = CreateCraft<SpaceCraft>("Raider", new Vector3(0, 0, 300));
        // The burst has no cast time, so its start event fires as soon as it is cast.
        var burst = new ApplyStatModSelfAbility { Duration = 1f, Cooldown = 1f, CastTime = 0f, ChanneledEffectMods = new List<StatMod>() };
        // The shield takes half a second to cast, which the checks after the phase change rely on.
        var shield = new ApplyStatModSelfAbility { Duration = 1f, Cooldown = 1f, CastTime = 0.5f, ChanneledEffectMods = new List<StatMod>() };
        AddAbilityModule(boss, 7, burst);
        AddAbilityModule(boss, 8, shield);
        // Phase 0 casts only module 7 (the burst) and phase 1 only module 8 (the shield), so which
        // ability starts shows which phase set is in use.
        var cast = new CastAbilitiesSequentiallyPhaseDrivenBeh
        {
            SequentialLoop = true,
            abilitiesSetup = new List<PhaseDrivenAbilities>
            {
                new PhaseDrivenAbilities { PhaseIndex = 0, AbilityIndices = new List<int> { 7 } },
                new PhaseDrivenAbilities { PhaseIndex = 1, AbilityIndices = new List<int> { 8 } },
            },
        };
        var ai = CreateNpc(boss, cast, new BehIdle());
        // The lists record, in order, the abilities whose start and end events fired; only the
        // burst's end is recorded.
        var started = new List<BaseToggleableAbility>();
        var ended = new List<BaseToggleableAbility>();
        burst.OnAbilityStart += started.Add;
        burst.OnAbilityEnd += ended.Add;
        shield.OnAbilityStart += started.Add;
        Engine.RunFrames(1);
        // The target is set after the first frame, once the NpcAI has started.
        ai.Target = raider;

        Assert.True(ai.ExecuteCommand(new CommandAttack(raider)));
        Assert.Same(cast, ai.ActiveBehaviour);
        // Everything starts on its cooldown (cooldown plus duration: 2 s).
        RunUntil(1.5f);
        // At 1.5 s the 2-second initial wait has not run out, so nothing has started yet.
        Assert.Empty(started);
        RunUntil(2.3f);
        // By 2.3 s the burst is the only ability started, since the shield belongs to phase 1.
        Assert.Equal(new BaseToggleableAbility[] { burst }, started);
        Assert.True(burst.IsActive);
        // Started near 2 s with a 1-second duration, the burst should be over by 3.5 s and have
        // raised its end event exactly once.
        RunUntil(3.5f);
        Assert.False(burst.IsActive);
        Assert.Equal(new BaseToggleableAbility[] { burst }, ended);

        // The phase change goes through a command, and the phase is then read back from the
        // NpcAI's shared DataNetworkedPhase.
        Assert.True(ai.ExecuteCommand(new CommandTransitionPhase(1)));
        Assert.Equal(1, ai.GetSharedData<DataNetworkedPhase>().CurrentPhase);
        // The shield casts for half a second before it starts.
        RunUntil(3.7f);
        // At 3.7 s the shield already counts as active, yet its start event has not fired: it is
        // still within its half-second cast.
        Assert.True(shield.IsActive);
        Assert.Equal(new BaseToggleableAbility[] { burst }, started);
        RunUntil(4.4f);
        // By 4.4 s the cast has finished and the shield's start event follows the burst's in the
        // list.
        Assert.Equal(new BaseToggleableAbility[] { burst, shield }, started);
    }

    // Job 33: a boss ordered to cast while its phase's first ability is ready casts that one
    // first, not the one after it.
    [Fact]
    public void ABossOrderedToCastStartsWithItsPhasesFirstAbility()
    {
        Engine.Reset();
        var boss = CreateCraft<SpaceCraft>("Boss", Vector3.zero);
        var raider = CreateCraft<SpaceCraft>("Raider", new Vector3(0, 0, 300));
        var burst = new ApplyStatModSelfAbility { Duration = 1f, Cooldown = 1f, CastTime = 0f, ChanneledEffectMods = new List<StatMod>() };
        // Unlike the previous case, both abilities have no cast time and share phase 0, listed as
        // 7 then 8.
        var shield = new ApplyStatModSelfAbility { Duration = 1f, Cooldown = 1f, CastTime = 0f, ChanneledEffectMods = new List<StatMod>() };
        AddAbilityModule(boss, 7, burst);
        AddAbilityModule(boss, 8, shield);
        var cast = new CastAbilitiesSequentiallyPhaseDrivenBeh
        {
            abilitiesSetup = new List<PhaseDrivenAbilities> { new PhaseDrivenAbilities { PhaseIndex = 0, AbilityIndices = new List<int> { 7, 8 } } },
        };
        var ai = CreateNpc(boss, cast, new BehIdle());
        var started = new List<BaseToggleableAbility>();
        burst.OnAbilityStart += started.Add;
        shield.OnAbilityStart += started.Add;
        Engine.RunFrames(1);
        ai.Target = raider;
        // Running to 2.5 s before the order lets the 2-second initial wait end for both abilities,
        // so both are ready when the attack command arrives.
        RunUntil(2.5f);

        Assert.True(ai.ExecuteCommand(new CommandAttack(raider)));
        Engine.RunFrames(2);
        // Two frames after the order only the burst has started, so the cast began with the first
        // listed index, not with the one after it.
        Assert.Equal(new BaseToggleableAbility[] { burst }, started);
    }

    // Job 33: a boss whose target is gone casts nothing and keeps running, without an error.
    [Fact]
    public void ABossWhoseTargetIsGoneCastsNothing()
    {
        Engine.Reset();
        var boss = CreateCraft<SpaceCraft>("Boss", Vector3.zero);
        var raider = CreateCraft<SpaceCraft>("Raider", new Vector3(0, 0, 300));
        var burst = new ApplyStatModSelfAbility { Duration = 1f, Cooldown = 1f, CastTime = 0f, ChanneledEffectMods = new List<StatMod>() };
        AddAbilityModule(boss, 7, burst);
        var cast = new CastAbilitiesSequentiallyPhaseDrivenBeh
        {
            SequentialLoop = true,
            abilitiesSetup = new List<PhaseDrivenAbilities> { new PhaseDrivenAbilities { PhaseIndex = 0, AbilityIndices = new List<int> { 7 } } },
        };
        var ai = CreateNpc(boss, cast, new BehIdle());
        var started = new List<BaseToggleableAbility>();
        burst.OnAbilityStart += started.Add;
        // Exceptions are collected only between subscribing and unsubscribing below, so errors
        // during setup are not counted.
        var errors = new List<System.Exception>();
        Engine.RunFrames(1);
        ai.Target = raider;
        Assert.True(ai.ExecuteCommand(new CommandAttack(raider)));
        // The target is cleared right after the attack order is accepted, leaving the behaviour
        // active with no target.
        ai.Target = null;

        Engine.ExceptionReported += errors.Add;
        // Running to 3 s passes the burst's 2-second initial wait, so it would be ready if the
        // behaviour cast without a target.
        RunUntil(3f);
        Engine.ExceptionReported -= errors.Add;
        Assert.Empty(errors);
        Assert.Empty(started);
        // The cast behaviour is still active; the empty target did not drop it for BehIdle.
        Assert.Same(cast, ai.ActiveBehaviour);
    }

    // Job 35: a void jump order into the current sector puts the NPC on its jump behaviour, which
    // turns, charges (the rift opens) and jumps.
    [Fact]
    public void AVoidJumpOrderTurnsChargesAndJumpsWithTheRiftFollowing()
    {
        Engine.Reset();
        // The jump and the rift use Photon calls, so an offline room is joined first.
        Rooms.JoinOfflineRoom();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var sector = new GameSessionSector("Wreck", 1) { Location = new Vector3Int(2, 0, 0) };
        // The client sector and the session's current coordinates both point at this sector, so
        // the order below jumps into the sector the NPC is already in.
        GameSessionSector.ClientSector = sector;
        GameSessionDataManager.ActiveSession.CurrentSessionCoordinates = sector.Location;
        var npcObject = new GameObject("Jumper");
        // Keeping the object inactive while components are added defers Unity's Awake and OnEnable
        // until SetActive(true) below, when the behaviours and the rift are already wired
        // together.
        npcObject.SetActive(false);
        npcObject.AddComponent<PhotonView>();
        var npc = npcObject.AddComponent<SpaceCraft>();
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        // The capsule is handed to the rift as its damage collider; the jump and the rift share
        // this one object.
        var riftCollider = npcObject.AddComponent<CapsuleCollider>();
        riftCollider.radius = 40f;
        // The entry-spawn reference is set to an empty GameObjectRef so the behaviour holds a
        // reference object there.
        var jump = new BehJumpToSector { objectToSpawnOnEntryPosition = new ResourceAssets.GameObjectRef() };
        var ai = npcObject.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, jump);
        ai.InsertBehaviour(1, new BehIdle());
        var rift = npcObject.AddComponent<Gameplay.SectorGameplay.VoidRift>();
        rift.riftDamageCollider = riftCollider;
        npcObject.SetActive(true);
        Engine.RunFrames(1);

        // The jump is accepted and starts in its Rotation step.
        Assert.True(ai.ExecuteCommand(new CommandVoidJump(sector)));
        Assert.Same(jump, ai.ActiveBehaviour);
        Assert.Equal(BehJumpToSector.JumpToSectorStep.Rotation, jump.ActiveBehaviourStep);
        // Steps single frames while the step is Rotation, capped at 600, so a craft that never
        // finishes turning ends the loop and the next assertion fails instead of the test hanging.
        for (int i = 0; i < 600 && jump.ActiveBehaviourStep == BehJumpToSector.JumpToSectorStep.Rotation; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(BehJumpToSector.JumpToSectorStep.Charging, jump.ActiveBehaviourStep);
        Engine.RunFrames(2);
        // Two frames into Charging the rift on the same object has entered its Opening state.
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.Opening, rift.State);
    }

    // Job 21: air rushes from a pressurised room through an open portal into a vacuum: the rooms
    // blend and a crate in the full room is pushed towards the portal.
    [Fact]
    public void AirRushingThroughAnOpenPortalPushesACrateTowardsIt()
    {
        Engine.Reset();
        var ship = new GameObject("Ship");
        // The ship stays inactive while platform, rooms, atmosphere and portal are put together,
        // so their start-up runs only after everything is connected.
        ship.SetActive(false);
        var platform = ship.AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        var rooms = ship.AddComponent<Gameplay.Atmosphere.RoomCollection>();
        rooms.ConnectedSpacePlatform = platform;
        var atmosphere = ship.AddComponent<Gameplay.Atmosphere.Atmosphere>();
        atmosphere.RoomAtmospheres = new SYSALIN.Ship.DictionarySerializable<Gameplay.Atmosphere.Room, Gameplay.Atmosphere.AtmosphereValues>();
        // Each room is a 10-unit cube centred on its point: the hold at x = -5 spans -10 to 0 and
        // the airlock at x = 5 spans 0 to 10, so they meet at x = 0.
        Gameplay.Atmosphere.Room MakeRoom(string name, Vector3 centre)
        {
            var room = new GameObject(name).AddComponent<Gameplay.Atmosphere.Room>();
            room.transform.SetParent(ship.transform);
            room.transform.position = centre;
            room._bounds = new Bounds(centre, new Vector3(10, 10, 10));
            return room;
        }
        var full = MakeRoom("Hold", new Vector3(-5, 0, 0));
        var empty = MakeRoom("Airlock", new Vector3(5, 0, 0));
        // The portal is created at the world origin and keeps that position when parented, putting
        // it on the shared face of the two rooms.
        var portal = new GameObject("Door").AddComponent<Gameplay.Atmosphere.RoomPortal>();
        portal.transform.SetParent(ship.transform);
        portal.Opening = 1f;
        portal.OpeningRadius = 1f;
        ship.SetActive(true);
        // The portal is reconnected after the ship is active so the room collection links it to
        // the rooms around it.
        rooms.ReConnectPortal(portal);
        // Only the hold gets air, at 101325 Pa, full oxygen and 293 K; the airlock gets no values
        // at all.
        atmosphere.SetAtmosphereValues(full, new Gameplay.Atmosphere.AtmosphereValues { Pressure = 101325f, Oxygen = 1f, Temperature = 293f });

        var crate = new GameObject("Crate");
        // At x = -8 the crate is inside the hold, left of the portal, so being pushed towards the
        // portal means gaining positive x velocity.
        crate.transform.position = new Vector3(-8, 0, 0);
        var body = crate.AddComponent<Rigidbody>();
        body.useGravity = false;
        var point = crate.AddComponent<Gameplay.Atmosphere.RoomPoint>();
        // With the Method update type and the cached room set by hand, the room point reports the
        // hold without looking the room up.
        point.updateType = Gameplay.Atmosphere.ERoomUpdateType.Method;
        point._cachedRoom = full;
        var push = crate.AddComponent<Gameplay.Atmosphere.AtmosphereForce>();
        push.roomPoint = point;
        push.rigidBody = body;
        push.forceMultiplier = 1f;

        // Ten frames let air flow through the portal and the force act on the crate.
        Engine.RunFrames(10);

        Assert.True(atmosphere.GetAtmosphereValues(full).Pressure < 101325f);
        Assert.True(atmosphere.GetAtmosphereValues(empty).Pressure > 0f);
        // A positive x velocity on the gravity-free crate means the flow pushed it towards the
        // portal at x = 0.
        Assert.True(body.velocity.x > 0f);
    }

    // Job 40: a mod that needs the Armoured tag counts while its collection carries the tag;
    // once the tag is gone, the next refresh (here: fitting the module into a hull) takes the
    // mod's value off the stat, and it comes back when the tag does.
    [Fact]
    public void ATagBoundModCountsOnlyWhileItsCollectionCarriesTheTag()
    {
        Engine.Reset();
        var armoured = ScriptableObject.CreateInstance<Gameplay.Tags.CsTag>();
        var hullStats = new StatTagCollection { runtimeTags = new List<Gameplay.Tags.CsTag>() };
        var moduleStats = new StatTagCollection { runtimeTags = new List<Gameplay.Tags.CsTag> { armoured } };
        // The stat starts at 100; the mod below adds 50, so 150 means the mod counts and 100 means
        // it does not.
        var plating = new ModifiableFloat(100f);
        moduleStats.RegisterStat((int)Gameplay.StatType.HullPoints, ref plating);
        var mod = new StatMod
        {
            Mod = new FloatModifier { Amount = 50f },
            Type = (int)Gameplay.StatType.HullPoints,
            TagConfiguration = new Gameplay.Tags.ModTagConfiguration { RequiredTags = new[] { armoured } },
        };
        // The mod gets a source before it is applied, which the modifier system is given here
        // through the test source class.
        mod.SetSource(new GameplayTests.TestModifierSource());
        moduleStats.ApplyModifier(mod);
        Assert.Equal(150f, plating.Value);

        // Clearing the module's tags does not change the value by itself; the check after the
        // registration below shows the refresh happens there.
        moduleStats.OverrideInitTags(new Gameplay.Tags.CsTag[0]);
        hullStats.RegisterChildCollection(moduleStats);
        Assert.Equal(100f, plating.Value);
        // The mod is not dropped: it moves to the collection's inactive modifiers, ready to count
        // again.
        Assert.Contains(mod, moduleStats.InactiveModifiers);

        // The module is unregistered first so the next registration is a fresh one that runs the
        // refresh again.
        hullStats.UnregisterChildCollection(moduleStats);
        moduleStats.OverrideInitTags(new[] { armoured });
        hullStats.RegisterChildCollection(moduleStats);
        Assert.Equal(150f, plating.Value);
    }

    // Job 29: a spawned craft told its level (key 14) takes that level and its level stats: two
    // module slots at level 0 and one more per level give seven at level 5.
    [Fact]
    public void ACraftSpawnedAtALevelGetsThatLevelsStats()
    {
        Engine.Reset();
        var craft = CreateCraft<SpaceCraft>("Raider", Vector3.zero);
        var slots = new ModifiableInt(0);
        craft.Stats.RegisterStat((int)Gameplay.StatType.MaxEquippableStatSlots, ref slots);
        var levels = ScriptableObject.CreateInstance<LevelStatCollection>();
        // With Base 2 and one more per level, level 5 gives 2 + 5 × 1 = 7 slots.
        levels.PrimaryLevelStats = new List<LevelStat> { new LevelStatInt { Base = 2, IncrementPerLevel = 1 } };
        craft.ContainerGuid = GUIDUnion.Parse("RAIDER");
        var container = ScriptableObject.CreateInstance<ResourceAssets.LevelScalingObjectContainer>();
        // The container entry carries the craft's own ContainerGuid, so the level lookup for this
        // craft finds these level stats.
        container.Assets.Add(new ResourceAssets.LevelScalingObjectDef { assetGuid = craft.ContainerGuid, resource = craft, LevelData = levels });
        // The container is installed as the shared static instance the level loading reads from.
        ResourceAssets.LevelScalingObjectContainer.Instance = container;
        int loadedLevel = -1;
        craft.OnLevelDataLoaded += (level, data) => loadedLevel = level;

        ((Gameplay.NPC.ILevelScalingObject)craft).LoadLevelData(new Dictionary<byte, object> { [14] = 5 });

        Assert.Equal(5, craft.Level);
        Assert.Equal(7, slots.Value);
        // The event reports the same level, showing it fires after the level data is loaded.
        Assert.Equal(5, loadedLevel);
    }

    // Job 26: the quest manager completes an objective on every client (the reward is handed
    // out where the objective gives one).
    [Fact]
    public void TheQuestManagerCompletesAnObjectiveOnEveryClient()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var objectiveAsset = ScriptableObject.CreateInstance<SYSALIN.Game.Scenarios.ObjectiveData>();
        objectiveAsset.assetGuid = GUIDUnion.Parse("OBJECTIVE-SALVAGE");
        // The objective is given two sectors and added to the quest's objective library, which the
        // manager then works from.
        var objective = new SYSALIN.Game.Scenarios.Objective { Asset = objectiveAsset, ObjectiveSectors = new List<GameSessionSector> { new GameSessionSector("Staging", 0), new GameSessionSector("Wreck", 1) } };
        var questAsset = ScriptableObject.CreateInstance<Gameplay.Quests.QuestAsset>();
        questAsset.assetGuid = GUIDUnion.Parse("QUEST-SALVAGE");
        var quest = new Gameplay.Quests.Quest { Asset = questAsset };
        quest.objectivesLibrary.AddObjective(objective);
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        // The session manager holds a session whose active quest is the one containing the
        // objective, so the quest manager has a quest to act on.
        host.AddComponent<GameSessionManager>().GameSession = new GameSession { ActiveQuest = quest };
        var managerObject = new GameObject("QuestManager");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<Gameplay.Quests.QuestManager>();

        manager.SetQuestObjectiveState(objective, SYSALIN.Game.Scenarios.ObjectiveState.Completed, true);
        // The state is checked only after one frame, so the change may arrive through the network
        // path instead of immediately.
        Engine.RunFrames(1);

        Assert.Equal(SYSALIN.Game.Scenarios.ObjectiveState.Completed, objective.State);
    }

    // Job 28: the master hands its mutator selection to a player who joins (here the room's one
    // player receives it), and a mutator's
    // spawn modifier tags the objects the session spawns.
    [Fact]
    public void ALateJoinerGetsTheMutatorListAndASpawnModifierTagsSpawnedObjects()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hub = new GameObject("HubMutatorManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<Gameplay.Hub.HubMutatorManager>();
        var mutator = GUIDUnion.Parse("MUTATOR-ELITES");
        // The mutator is selected before the counter is hooked up, so the count below covers only
        // what the join causes.
        manager.AddMutator(mutator);
        int changes = 0;
        manager.OnMutatorsChanged += () => changes++;

        // The local player stands in for the joining player; after one frame the selection list
        // holds exactly the one mutator and the change event fired once.
        manager.OnPlayerEnteredRoom(PhotonNetwork.LocalPlayer);
        Engine.RunFrames(1);

        Assert.Equal(new[] { mutator }, manager.SelectedMutators);
        Assert.Equal(1, changes);

        var enemy = ScriptableObject.CreateInstance<Gameplay.Tags.CsTag>();
        var elite = ScriptableObject.CreateInstance<Gameplay.Tags.CsTag>();
        var session = new GameSession();
        // The modifier matches objects carrying the enemy tag, excludes none and adds the elite
        // tag to them.
        session.RegisterOrbitObjectSpawnModifier(new Gameplay.Mutators.OrbitObjectSpawnModifierAddTags
        {
            RequiredTags = new[] { enemy },
            ExcludedTags = new Gameplay.Tags.CsTag[0],
            TagsToAddToOrbitObject = new[] { elite },
        });
        var raider = CreateCraft<SpaceCraft>("Raider", Vector3.zero);
        // Giving the raider the enemy tag makes it match the modifier's required tags.
        raider.CsTags = new[] { enemy };
        session.ApplyGlobalOrbitObjectSpawnProperties(raider);
        Assert.True(raider.HasTag(elite));
        // The elite tag is added to the raider's tags and the enemy tag it already had stays.
        Assert.True(raider.HasTag(enemy));
    }

    // Job 25: a rolled quest offer goes through the network serializer the Photon service
    // registers and still names its quest, whose asset the loader finds by its own id.
    [Fact]
    public void AQuestOfferCrossesTheNetworkAndLoadsItsQuestAsset()
    {
        Engine.Reset();
        new GameObject("PhotonService").AddComponent<PhotonService>();
        // One frame lets the Photon service start and register its serializers before the round
        // trip.
        Engine.RunFrames(1);
        var asset = ScriptableObject.CreateInstance<Gameplay.Quests.QuestAsset>();
        asset.assetGuid = GUIDUnion.Parse("QUEST-SALVAGE");
        // The asset is registered with the loader and unregistered in the finally block, so the
        // loader does not keep it when an assertion fails.
        PELRENIX.DothCore.Assets.DyLoader.instance.Register(asset);
        try
        {
            var offer = new Gameplay.Quests.QuestParameters { QuestAssetGuid = Gameplay.Quests.AssetGUID.From(asset.assetGuid).guid, Seed = 42 };

            // RoundTrip sends the offer through the registered serializer and returns what comes
            // out the other side.
            var received = (Gameplay.Quests.QuestParameters)ExitGames.Client.Photon.PhotonPeer.RoundTrip(offer);

            Assert.Equal(offer, received);
            // Assert.Same requires the loaded quest asset to be the very instance registered
            // above, found by its own id.
            Assert.Same(asset, received.LoadQuestAsset());
        }
        finally
        {
            PELRENIX.DothCore.Assets.DyLoader.instance.Unregister(asset);
        }
    }

    // Job 30: a move order flies the NPC to the point; once there, the order is done and the
    // default behaviour takes over again; a client reading what the owner writes follows it.
    [Fact]
    public void AMoveOrderEndsAtItsPointAndAClientFollowsTheOwnersBehaviour()
    {
        Engine.Reset();
        // Builds an NPC whose reach behaviour counts the point as reached within 15 units; owner
        // and client are built the same way so the client can read the owner's stream.
        NpcAI CreateMover(string name)
        {
            var body = CreateCraft<SpaceCraft>(name, Vector3.zero);
            var reach = new BehReachPoint { actMoveAction = new ActMoveToPoint { toTargetPathData = new DataPathCalculatorToTarget { ReachDistance = 15f } } };
            var mover = CreateNpc(body, reach, new BehIdle());
            mover.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 40f, MaxAngularVelocity = 180f };
            return mover;
        }
        var ai = CreateMover("Owner");
        var client = CreateMover("Client");
        Engine.RunFrames(1);

        Assert.True(ai.ExecuteCommand(new CommandMoveTo(new Vector3(0, 0, 120))));
        Assert.IsType<BehReachPoint>(ai.ActiveBehaviour);
        // The owner writes its state into a writing stream; the client reads it back from a
        // reading stream built on the written array.
        var written = new PhotonStream(true, null);
        ai.OnPhotonSerializeView(written, default);
        client.OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), default);
        Assert.IsType<BehReachPoint>(client.ActiveBehaviour);

        // Steps single frames while the reach behaviour stays active, at most 600; the point lies
        // 120 units away.
        for (int i = 0; i < 600 && ai.ActiveBehaviour is BehReachPoint; i++)
        {
            Engine.RunFrame();
        }
        Assert.IsType<BehIdle>(ai.ActiveBehaviour);
        // After the order finishes, no command is left and the NPC is back on its idle behaviour.
        Assert.Null(ai.CurrentCommand);
        // The final position must be within the 15-unit reach distance of the point.
        Assert.InRange(Vector3.Distance(ai.transform.position, new Vector3(0, 0, 120)), 0f, 15f);
    }

    // Job 27: once the leader has started, the master counts down while the room stands in the
    // start zone (6 s with everyone in) and tells the hub each second; an empty zone stops it.
    [Fact]
    public void TheHubCountsDownWhileTheRoomStandsInTheStartZone()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<Gameplay.Hub.HubQuestManager>();
        var seconds = new List<int>();
        manager.OnQuestStartTimerUpdated += seconds.Add;
        Engine.RunFrames(1);
        // The start flag is set directly, standing for the leader having started the quest.
        manager.hasStartedQuest = true;

        // One player in the zone with the one-player offline room means everyone is in.
        manager.SetZonePlayersAmount(1);
        RunUntil(Time.time + 3.5f);
        // The timer reports 30 first, then counts down from 6; after 3.5 s it has reached 3.
        Assert.Equal(new[] { 30, 6, 5, 4, 3 }, seconds);
        var written = new PhotonStream(true, null);
        manager.OnPhotonSerializeView(written, default);
        // The manager's network write holds only the seconds left, 3.
        Assert.Equal(new object[] { 3 }, written.ToArray());

        manager.SetZonePlayersAmount(0);
        Engine.RunFrames(1);
        // With nobody in the zone one frame later, the countdown has stopped and its seconds left
        // read 0.
        Assert.Equal(0, manager.QuestStartProcess.SecondsLeft);
    }

    // Job 31: an attack order sends the interceptor at its target under its own movement, and it
    // switches to attacking once it is in reach.
    [Fact]
    public void AnInterceptorFliesAtItsTargetAndAttacksWithinReach()
    {
        Engine.Reset();
        var npc = CreateCraft<SpaceCraft>("Interceptor", Vector3.zero);
        npc.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        // ReachDistancePercentOffset and FlyByDistance shape where the interceptor counts as in
        // reach; the test checks only that the step changes.
        var intercept = new BehIntercept { AmountVolleysToFire = 2, ReachDistancePercentOffset = 0.5f, FlyByDistance = 150 };
        var ai = CreateNpc(npc, intercept, new BehIdle());
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 60f, Acceleration = 60f, MaxAngularVelocity = 180f };
        var raider = CreateCraft<SpaceCraft>("Raider", new Vector3(0, 0, 400));
        Engine.RunFrames(1);

        Assert.True(ai.ExecuteCommand(new CommandAttack(raider)));
        Assert.Same(intercept, ai.ActiveBehaviour);
        Assert.Equal(BehIntercept.InterceptorAttackStep.MovingToTarget, intercept.ActiveBehaviourStep);
        // Steps single frames while the interceptor is still moving, capped at 900, so the test
        // ends even if it never gets there.
        for (int i = 0; i < 900 && intercept.ActiveBehaviourStep == BehIntercept.InterceptorAttackStep.MovingToTarget; i++)
        {
            Engine.RunFrame();
        }

        Assert.Equal(BehIntercept.InterceptorAttackStep.AttackingTarget, intercept.ActiveBehaviourStep);
        // More than 100 units of travel towards the raider at z = 400 shows the interceptor flew
        // there under its own movement controller.
        Assert.True(npc.transform.position.z > 100f);
    }

    // Job 34: a reinforcer takes an attack order against its target and opens its reinforce
    // window, instead of cancelling on every tick; waiting orders do not pull it out.
    [Fact]
    public void AReinforcerTakesTheAttackOrderAndKeepsItsWindowOpen()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var summonerObject = new GameObject("Summoner");
        summonerObject.AddComponent<PhotonView>();
        var summoner = summonerObject.AddComponent<AIOrbitObject>();
        var profile = ScriptableObject.CreateInstance<SpawnerProfile>();
        // The profile fixes both the starting and the maximum target intensity at 3 and lists no
        // units to spawn.
        profile.ProfileData = new SpawnerProfileData
        {
            Identifier = new ResourceAssets.ScriptableObjectRef(),
            InitialTargetIntensity = 3,
            MaxTargetIntensity = 3,
            PossibleUnitsToSpawn = new List<SpawnerUnitEntry>(),
        };
        // With isSetupByProfile set, the behaviour takes its intensity from the profile; the
        // assertion on TargetIntensity below shows 3.
        var reinforce = new BehSpawnReinforcements { profile = profile, isSetupByProfile = true, duration = 10, MaxReinforceDistance = 500f };
        var ai = CreateNpc(summoner, reinforce, new BehIdle());
        var raider = CreateCraft<SpaceCraft>("Raider", new Vector3(0, 0, 300));
        var cancelled = 0;
        Engine.RunFrames(1);
        // The handler is attached after the first frame and counts only cancelled states, so any
        // cancel while the order runs is caught.
        reinforce.reinforceAction.OnReinforcementStateChanged += (state, spots) =>
        {
            if (state == ActReinforce.ReinforcementState.ReinforcementCancelled) cancelled++;
        };

        Assert.True(ai.ExecuteCommand(new CommandAttack(raider)));
        Assert.Same(reinforce, ai.ActiveBehaviour);
        Assert.Same(raider, reinforce.Target);
        Assert.Equal(3f, reinforce.TargetIntensity);
        // The await order is refused and leaves the reinforcer active.
        Assert.False(ai.ExecuteCommand(new CommandAwait()));
        // Over 30 frames the reinforcer stays active and reinforcing, and no cancellation is
        // recorded.
        Engine.RunFrames(30);

        Assert.Same(reinforce, ai.ActiveBehaviour);
        Assert.True(reinforce.reinforceAction.IsReinforcing);
        Assert.Equal(0, cancelled);
    }

    // Job 36: when the players' ship leaves a sector, the director closes that sector's spawners:
    // they stop and the sector keeps none.
    [Fact]
    public void LeavingASectorClosesItsSpawners()
    {
        Engine.Reset();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var sessionHost = new GameObject("GameSessionManager");
        sessionHost.AddComponent<PhotonView>();
        var sessions = sessionHost.AddComponent<GameSessionManager>();
        var director = new GameObject("Director").AddComponent<AIDirector>();
        var wreck = new GameSessionSector("Wreck", 1);
        var spawnerObject = new GameObject("Spawner");
        spawnerObject.AddComponent<PhotonView>();
        var spawner = spawnerObject.AddComponent<Spawner>();
        spawner.targetSector = wreck;
        spawner.spawnHandle = new SYSALIN.Game.Scenarios.Actions.SpawnHandle();
        spawner.Identifier = new ResourceAssets.ScriptableObjectRef();
        // The spawner is known to both the director and the wreck sector, which are the two places
        // the exit must clear.
        director.spawners = new List<Spawner> { spawner };
        wreck.spawners.Add(spawner);
        // Entering the wreck and then another sector is what makes the wreck the sector being
        // left.
        SectorController.EnterSector(wreck);

        SectorController.EnterSector(new GameSessionSector("Void", 2));

        Assert.Empty(wreck.spawners);
        Assert.False(spawnerObject.activeSelf);
        // The closed spawner is kept in the session manager's orphaned list and its object is
        // deactivated.
        Assert.Contains(spawner, sessions.orphanedSpawners);
        // Leaves the sector entered last so the test ends outside any sector.
        SectorController.ExitSector();
    }

    // A damage cone ability's network write carries the cast cone's damage in that cone's slot
    // only, so a client's other cones stay without it.
    [Fact]
    public void ADamageConesNetworkWriteGivesTheCastDamageToTheCastConeOnly()
    {
        Engine.Reset();
        DamageConeNpcAbility Cones() => new DamageConeNpcAbility
        {
            phaseDrivenConeDatas = new List<PhaseDrivenConeData> { new PhaseDrivenConeData(), new PhaseDrivenConeData() },
            InstancedCones = new List<DamageConeData> { new DamageConeData(), new DamageConeData() },
            phaseData = new DataNetworkedPhase(2),
        };
        var owner = Cones();
        var client = Cones();
        foreach (var ability in new[] { owner, client })
        {
            // Each cone on both sides gets its own StatTagCollection before any data is written or
            // read.
            ability.InstancedCones.ForEach(cone => cone.residualAreaCollection = new StatTagCollection(cone));
        }
        owner.InstancedCones[0].InstantDamage = 50f;
        // Only cone 0 carries damage and is marked as being cast, so a 0 on the client's cone 1
        // shows the damage did not spread to it.
        owner.ConeBeingCastedData = owner.InstancedCones[0];

        var written = new PhotonStream(true, null);
        owner.WriteData(written, default);
        client.ReadData(new PhotonStream(false, written.ToArray()), default);
        Assert.Equal(50f, client.InstancedCones[0].InstantDamage);
        Assert.Equal(0f, client.InstancedCones[1].InstantDamage);
    }

    // A damage cone ability without residual area mods is activated on a client by its sync.
    [Fact]
    public void ADamageConeWithoutResidualAreaModsSyncsItsActivation()
    {
        Engine.Reset();
        DamageConeNpcAbility Cones() => new DamageConeNpcAbility
        {
            CastTime = 1f,
            InstantDamage = 10f,
            ResidualDamage = 0f,
            ResidualAreaMods = new List<StatMod>(),
            phaseDrivenConeDatas = new List<PhaseDrivenConeData> { new PhaseDrivenConeData(), new PhaseDrivenConeData() },
        };
        var owner = Cones();
        var client = Cones();
        // Each ability is put on its own craft as module 7, with an NpcAI holding only BehIdle, so
        // owner and client are set up alike.
        foreach (var (name, ability) in new[] { ("Owner", owner), ("Client", client) })
        {
            var craft = CreateCraft<SpaceCraft>(name, Vector3.zero);
            AddAbilityModule(craft, 7, ability);
            CreateNpc(craft, new BehIdle());
        }
        Engine.RunFrames(1);
        // Only the owner is activated; the client can become active only through the data read
        // below.
        owner.ActivateAbility();

        var written = new PhotonStream(true, null);
        owner.WriteData(written, default);
        client.ReadData(new PhotonStream(false, written.ToArray()), default);
        Assert.True(client.IsActive);
    }
}
