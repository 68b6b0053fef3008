/*
 * Exercises gameplay systems end to end: the scan lock, a logic gate, hull defects, enhancement
 * failure, the atmosphere draft, NPC interceptors, roaming and fleeing, void-jump charging, the
 * emote wheel, quest classifiers and weapon mod racks. Each test resets the engine and builds only
 * the components its system touches, often keeping objects inactive while wiring them so their
 * start-up sees every field set. It then calls the system directly or runs frames and reads the
 * result. Frame counts read as 60 to a second. Loops that wait for a state are capped by frames or
 * Time.time, so a stuck state fails instead of hanging.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Gameplay.TacticalTargeting;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Ship.Scanning;
using UI.ObjectMarker;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs from their entries: the mended gaps of the scan lock, the gates,
/// defects, enhancements, atmosphere, quests, NPC volleys and jumps, the chat and the wheel.
/// </summary>
[Collection("Engine")]
public class GameplayJobGapsTests
{
    // Job 9: a finished scan keeps running each frame the button is held, yet locks its target
    // into one slot only.
    [Fact]
    public void AHeldFinishedScanLocksItsTargetOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        // Ship faction 2 and target faction 3 differ; the lock takes Neutral markers, and the
        // target's marker is Neutral.
        shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>().faction = 2;
        var lockObject = new GameObject("TargetLocks");
        lockObject.transform.SetParent(shipObject.transform);
        lockObject.AddComponent<PhotonView>();
        var locks = lockObject.AddComponent<SYSALIN.Ship.TargetLocking.TargetLockComponent>();
        var helm = new GameObject("Helm");
        helm.transform.SetParent(shipObject.transform);
        var scannerObject = new GameObject("Scanner");
        scannerObject.AddComponent<PhotonView>();
        var scanner = scannerObject.AddComponent<ScanComponent>();
        var nodeObject = new GameObject("Wreck");
        nodeObject.AddComponent<PhotonView>().ViewID = 2101;
        var target = nodeObject.AddComponent<ScanNode>();
        target.faction = 3;
        target.isTargetable = true;
        // Two frames let the scanner, locks and target start before the abilities are made.
        Engine.RunFrames(2);
        var marker = new OrbitObjectMarker { AssociatedOrbitObject = target, Affiliation = ObjectMarkerData.EAffiliation.Neutral };
        // The lock ability starts first, aimed at the same marker the scan looks at.
        new TacticalLock
        {
            targetLockComponent = locks,
            helm = helm.AddComponent<SYSALIN.Ship.Modules.Helm>(),
            lockingTargets = ObjectMarkerData.EAffiliation.Neutral,
            lookedMarker = marker,
        }.AbilityStarted();
        var scan = new TacticalScan
        {
            scanComponent = scanner,
            lookedMarker = marker,
            ScanningLoopReference = FMODUnity.EventReference.Find("event:/SFX/ScanLoop"),
            ScanSuccesReference = FMODUnity.EventReference.Find("event:/SFX/ScanSuccess"),
        };

        // The scan is started with a default context, and 160 frames let it finish.
        scan.ActionPerformed(default);
        Engine.RunFrames(160);
        // Five more direct Update calls rerun the scan after it has finished, as frames with the
        // button held would; the lock count must still be one.
        for (int i = 0; i < 5; i++)
            scan.Update();

        Assert.Equal(1, locks.GetLockAmount());
    }

    // Job 12: a two-input gate's output follows its operator as its inputs change, and so does
    // the value it controls (a diode's).
    [Fact]
    public void AGateOutputFollowsItsOperator()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var gateObject = new GameObject("XorGate");
        gateObject.SetActive(false);
        gateObject.AddComponent<PhotonView>();
        var gate = gateObject.AddComponent<Gameplay.SpacePlatforms.TwoToOneBoolOperator>();
        // XOR with both inputs and the output false is a consistent start; the object is activated
        // only after the operator, inputs and diode link are set.
        gate.Operator = Gameplay.SpacePlatforms.TwoToOneBoolOperator.BoolOperator.XOR;
        gate.InputA = false;
        gate.InputB = false;
        gate.Output = false;
        // The diode is a ChangeResponsiveBool made from false, and the gate writes its output to
        // it through the member reference.
        ChangeResponsiveBool diode = false;
        gate.OutputControlledValue = new MemberReference<ChangeResponsiveBool>(diode);
        gateObject.SetActive(true);
        Engine.RunFrames(1);

        // Each input assignment recomputes the output at once, with no frame: A true and B false
        // give XOR true, copied to the diode.
        gate.InputA.value = true;
        Assert.True(gate.Output.value);
        Assert.True(diode.value);
        gate.InputB.value = true;
        Assert.False(gate.Output.value);
        // After the switch to AND, A is dropped and raised so a change on A recomputes the output
        // under the new operator: true AND true is true, and the diode follows.
        gate.Operator = Gameplay.SpacePlatforms.TwoToOneBoolOperator.BoolOperator.AND;
        gate.InputA.value = false;
        gate.InputA.value = true;
        Assert.True(gate.Output.value);
        Assert.True(diode.value);
    }

    // Job 13: hits on the crew's ship feed its defect controller, which breaks a defect once
    // their damage passes the threshold.
    [Fact]
    public void HullHitsBreakADefect()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        // The ship stays inactive until the hull damage controller, defect controller and defect
        // system are linked to it.
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(100f);
        ship.HitPoints = 100f;
        var hull = new GameObject("Hull");
        hull.transform.SetParent(shipObject.transform);
        hull.AddComponent<PhotonView>();
        var hullDamage = hull.AddComponent<SYSALIN.Ship.Repair.HullDamageController>();
        hullDamage.playerShip = ship;
        hullDamage.damageConfig = ScriptableObject.CreateInstance<SYSALIN.Ship.Repair.HullDamageConfig>();
        hullDamage.damageConfig.repairableDamageRemainder = 1000f;
        var defects = shipObject.AddComponent<Gameplay.Defects.PlayerShipDefectDamageController>();
        defects.playerShip = ship;
        var defect = new GameObject("Hull breach").AddComponent<Gameplay.Defects.Defect>();
        // The defect has one default stage and is the only one the system can pick.
        defect.defectStages = new List<Gameplay.Defects.DefectStage> { new Gameplay.Defects.DefectStage() };
        var system = new GameObject("Defects").AddComponent<Gameplay.Defects.DefectSystem>();
        system.AvailableDefects = new List<Gameplay.Defects.Defect> { defect };
        system.defectDamageController = defects;
        shipObject.SetActive(true);
        Engine.RunFrames(2);

        // A 10-point hit stays under the defect threshold; a further 60, 70 in all, passes it and
        // activates the defect, with no frames between the hits.
        ship.ApplyHitDamage(10f, null, null, Vector3.zero, Quaternion.identity);
        Assert.False(defect.HasBeenActivated);
        ship.ApplyHitDamage(60f, null, null, Vector3.zero, Quaternion.identity);
        Assert.True(defect.HasBeenActivated);
    }

    // Job 14: an activated enhancement puts its grade's mods on its ship; a failure takes them
    // off and keeps it failed for its failure time, after which it can be used again.
    [Fact]
    public void AnActiveEnhancementBoostsItsShipUntilItFailsForAWhile()
    {
        Engine.Reset();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(150f);
        var go = new GameObject("Enhancement");
        go.SetActive(false);
        go.transform.SetParent(shipObject.transform);
        go.AddComponent<PhotonView>();
        var enhancement = go.AddComponent<Gameplay.Enhancements.Enhancement>();
        typeof(Gameplay.Enhancements.Enhancement).GetField("useRootTarget", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(enhancement, true);
        var effect = ScriptableObject.CreateInstance<Gameplay.Enhancements.EnhancementEffectAsset>();
        // Active and cooldown times are 2 s and failure 3 s; success adds 25 hull and the failed
        // modifiers hold -10.
        effect.ActiveDuration = 2f;
        effect.CooldownDuration = 2f;
        effect.FailureDuration = 3f;
        effect.SuccessfulEffects = new[] { new Gameplay.Enhancements.EnhancementEffectAsset.Effect { Modifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 25f, null) } } };
        effect.FailedModifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, -10f, null) };
        enhancement.AppliedEnhancementEffect = effect;
        go.SetActive(true);
        Engine.RunFrames(60);

        // Activation puts the +25 on at once, with no frame: 175.
        enhancement.RequestStateChange(Gameplay.Enhancements.EnhancementState.Active, 1f);
        Assert.Equal(175f, ship.MaxHitPoints.Value);

        // Forcing Failed takes the boost off; a second later the state is still Failed and the
        // hull is back at 150.
        enhancement.RequestStateChange(Gameplay.Enhancements.EnhancementState.Failed, 0f);
        Engine.RunFrames(60);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Failed, enhancement.State);
        Assert.Equal(150f, ship.MaxHitPoints.Value);
        // Four more seconds, five in all since the failure, pass the 3 s failure time, and the
        // enhancement is Inactive and usable again.
        Engine.RunFrames(240);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Inactive, enhancement.State);
    }

    // Job 21: once the air through an open door has evened out, the draft stops: a crate it
    // pushed drifts on at the speed it had, no faster.
    [Fact]
    public void TheDraftStopsOnceTheRoomsEvenOut()
    {
        Engine.Reset();
        var ship = new GameObject("Ship");
        ship.SetActive(false);
        var rooms = ship.AddComponent<Gameplay.Atmosphere.RoomCollection>();
        rooms.ConnectedSpacePlatform = ship.AddComponent<Gameplay.SpacePlatforms.SpacePlatform>();
        var atmosphere = ship.AddComponent<Gameplay.Atmosphere.Atmosphere>();
        atmosphere.RoomAtmospheres = new SYSALIN.Ship.DictionarySerializable<Gameplay.Atmosphere.Room, Gameplay.Atmosphere.AtmosphereValues>();
        // MakeRoom places a 10-unit cube room under the ship, its bounds centred on the given
        // point.
        Gameplay.Atmosphere.Room MakeRoom(string name, Vector3 centre)
        {
            var room = new GameObject(name).AddComponent<Gameplay.Atmosphere.Room>();
            room.transform.SetParent(ship.transform);
            room.transform.position = centre;
            room._bounds = new Bounds(centre, new Vector3(10, 10, 10));
            return room;
        }
        // The hold spans x from -10 to 0 and the airlock from 0 to 10, so they meet at x = 0,
        // where the door sits at the origin.
        var full = MakeRoom("Hold", new Vector3(-5, 0, 0));
        MakeRoom("Airlock", new Vector3(5, 0, 0));
        var portal = new GameObject("Door").AddComponent<Gameplay.Atmosphere.RoomPortal>();
        portal.transform.SetParent(ship.transform);
        portal.Opening = 1f;
        portal.OpeningRadius = 1f;
        ship.SetActive(true);
        // The portal is reconnected after the ship is active, linking the two rooms through it.
        rooms.ReConnectPortal(portal);
        // Only the hold is given atmosphere values.
        atmosphere.SetAtmosphereValues(full, new Gameplay.Atmosphere.AtmosphereValues { Pressure = 101325f, Oxygen = 1f, Temperature = 293f });
        var crate = new GameObject("Crate");
        // The crate sits at x = -8 inside the hold; its room point is updated by method and starts
        // cached on the hold.
        crate.transform.position = new Vector3(-8, 0, 0);
        var body = crate.AddComponent<Rigidbody>();
        // Gravity is off so only the draft moves the crate.
        body.useGravity = false;
        var point = crate.AddComponent<Gameplay.Atmosphere.RoomPoint>();
        point.updateType = Gameplay.Atmosphere.ERoomUpdateType.Method;
        point._cachedRoom = full;
        var push = crate.AddComponent<Gameplay.Atmosphere.AtmosphereForce>();
        push.roomPoint = point;
        push.rigidBody = body;
        push.forceMultiplier = 1f;

        // After half a second the crate moves towards +x, the airlock side; after another half
        // second its x speed is unchanged to three decimals, so the draft has stopped pushing.
        Engine.RunFrames(30);
        float drift = body.velocity.x;
        Engine.RunFrames(30);

        Assert.True(drift > 0f);
        Assert.Equal(drift, body.velocity.x, 3);
    }

    // Job 31: an interceptor in reach fires its limited volleys, then leaves the attack step to
    // anchor on its target, turns around and closes on it again, with no error.
    [Fact]
    public void AnInterceptorAnchorsOnceItsVolleysAreFired()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var raider = new GameObject("Raider");
        raider.AddComponent<PhotonView>();
        var raiderCraft = raider.AddComponent<SYSALIN.Space.SpaceCraft>();
        // The target sits 400 units along z, inside the 500 range of the interceptor's weapon.
        raiderCraft.transform.position = new Vector3(0, 0, 400);
        var intercept = new BehIntercept { AmountVolleysToFire = 2, ReachDistancePercentOffset = 0.5f, FlyByDistance = 150, ProjectileIndicesToFire = new List<int> { 0 } };
        var steps = AttackWithAnInterceptor(intercept, raiderCraft);
        var errors = new List<System.Exception>();
        // Exceptions reported during the 1200 frames are gathered, and the handler is removed
        // afterwards; the run must raise none.
        Engine.ExceptionReported += errors.Add;
        Engine.RunFrames(1200);
        Engine.ExceptionReported -= errors.Add;

        Assert.Empty(errors);
        // ProjectilesToFire at 0 means both volleys are spent.
        Assert.Equal(0, intercept.attackAction.ProjectilesToFire);
        // Around the first TurningAround step the record must read AnchoringTarget before it, then
        // MovingToTarget and AttackingTarget after.
        int turn = steps.IndexOf(BehIntercept.InterceptorAttackStep.TurningAround);
        Assert.Equal(BehIntercept.InterceptorAttackStep.AnchoringTarget, steps[turn - 1]);
        Assert.Equal(BehIntercept.InterceptorAttackStep.MovingToTarget, steps[turn + 1]);
        Assert.Equal(BehIntercept.InterceptorAttackStep.AttackingTarget, steps[turn + 2]);
    }

    // Job 31: an anchored interceptor whose forward ray hits its target flies past it for its
    // limited time (the target's orbit radius in seconds), then turns around and closes again.
    [Fact]
    public void AnInterceptorWhoseRayHitsItsTargetFleesThenTurnsAroundAndClosesAgain()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var raider = new GameObject("Raider");
        // The target is on the Targetable layer with a 20-unit sphere collider and a gravity-free
        // rigidbody, so the interceptor's forward ray can hit it.
        raider.layer = LayerMask.NameToLayer("Targetable");
        raider.AddComponent<PhotonView>();
        raider.AddComponent<Rigidbody>().useGravity = false;
        raider.AddComponent<SphereCollider>().radius = 20f;
        var raiderCraft = raider.AddComponent<SYSALIN.Space.SpaceCraft>();
        raiderCraft.isTargetable = true;
        // Radius 1 makes the flee last about a second.
        raiderCraft.Radius = 1f;
        raiderCraft.transform.position = new Vector3(0, 0, 400);
        var intercept = new BehIntercept { AmountVolleysToFire = 2, ReachDistancePercentOffset = 0.5f, FlyByDistance = 150, TurningDistance = 300, MaxFleeingDistance = 300, ProjectileIndicesToFire = new List<int> { 0 } };
        var steps = AttackWithAnInterceptor(intercept, raiderCraft);
        Engine.RunFrames(600);

        // Right after the first FleeingTarget step the record must read TurningAround,
        // MovingToTarget, AttackingTarget.
        int flee = steps.IndexOf(BehIntercept.InterceptorAttackStep.FleeingTarget);
        Assert.Equal(new[] { BehIntercept.InterceptorAttackStep.TurningAround, BehIntercept.InterceptorAttackStep.MovingToTarget, BehIntercept.InterceptorAttackStep.AttackingTarget }, steps.GetRange(flee + 1, 3));
    }

    /// <summary>
    /// An interceptor (BehIntercept, then BehIdle) with one bolt weapon, sent to attack the
    /// target; the steps it takes from then on are recorded.
    /// </summary>
    private static List<BehIntercept.InterceptorAttackStep> AttackWithAnInterceptor(BehIntercept intercept, SYSALIN.Space.SpaceCraft target)
    {
        // The bolt object is kept inactive and registered in a CloneStarObjectContainer; the shot
        // config refers to it by parsing the same text as its name.
        var boltObject = new GameObject("PROJ-NPC-BOLT");
        boltObject.SetActive(false);
        boltObject.AddComponent<PhotonView>();
        var boltBody = boltObject.AddComponent<SYSALIN.Space.OrbitObject>();
        boltObject.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectile>();
        ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(boltBody);
        var npcObject = new GameObject("Interceptor");
        npcObject.AddComponent<PhotonView>();
        var npc = npcObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        npcObject.AddComponent<Rigidbody>().useGravity = false;
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var shooter = npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        // One weapon, firing from the NPC's own transform with no spread, full accuracy and a
        // range of 500.
        shooter.Weapons.Add(new Gameplay.NPC.NpcWeapon
        {
            FireRate = new ModifiableFloat(2f),
            Range = new ModifiableFloat(500f),
            Accuracy = new ModifiableFloat(100f),
            CanShootRangeMultiplier = 1f,
            ProjectileConfig = new Gameplay.NPC.NpcWeapon.ProjectileSpawnConfig { FirePosition = npc.transform },
            Projectile = new MonoBehaviourRef(),
            Shots = new List<SYSALIN.Game.SpaceObjects.Controllers.ShotConfig>
            {
                new SYSALIN.Game.SpaceObjects.Controllers.ShotConfig
                {
                    projectileRef = new MonoBehaviourRef { guid = GUIDUnion.Parse("PROJ-NPC-BOLT") },
                    SpreadVertical = new ModifiableFloat(0f),
                    SpreadHorizontal = new ModifiableFloat(0f),
                },
            },
        });
        var ai = npcObject.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, intercept);
        ai.InsertBehaviour(1, new BehIdle());
        // The movement controller caps speed, acceleration and turning for the chase.
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 60f, Acceleration = 60f, MaxAngularVelocity = 180f };
        // One frame lets the NPC start before the attack order.
        Engine.RunFrames(1);

        // Steps are recorded only after the command returns, so a step change made inside
        // ExecuteCommand itself is not in the list.
        Assert.True(ai.ExecuteCommand(new CommandAttack(target)));
        var steps = new List<BehIntercept.InterceptorAttackStep>();
        intercept.OnBehaviourStepChanged += steps.Add;
        return steps;
    }

    // Job 32: a roaming NPC whose movement controller steers through its NpcSteerer turns to a
    // roam point well off its nose and reaches it; told to flee a hunter that lies towards the
    // world's origin, it flies straight away until it is its maximum flee distance off, then roams.
    [Fact]
    public void ARoamingNpcWithItsSteererReachesItsPointThenFleesAway()
    {
        Engine.Reset();
        // A fixed seed makes the roam point, and so the whole run, the same each time.
        Random.InitState(11);
        var npcObject = new GameObject("Npc");
        npcObject.AddComponent<PhotonView>();
        npcObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        // The roam point is picked 250 to 300 units away; the flee stops at 300 units and adds no
        // mods when close.
        var roam = new BehRoam { randomDistanceMin = 250f, randomDistanceMax = 300f, yWaypointMultiplier = 1f, moveAction = new ActMoveToPoint(), scanAction = new ActScanForTargets() };
        var flee = new BehFleeFromTarget { MaximumFleeDistance = 300f, ModifiersWhenCloseBy = new List<StatMod>() };
        var ai = npcObject.AddComponent<NpcAI>();
        var steerer = npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcSteerer>();
        // The movement controller steers through the NpcSteerer component added to the NPC.
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f, Steerer = steerer };
        ai.InsertBehaviour(0, flee);
        ai.InsertBehaviour(1, roam);
        Engine.RunFrames(2);
        // Two frames in, roam has picked its point; frames run until the NPC is within 10 units of
        // it, capped at 30 s of game time.
        Vector3 point = roam.moveAction.TargetPoint;
        while (Time.time < 30f && Vector3.Distance(npcObject.transform.position, point) > 10f)
            Engine.RunFrame();
        Assert.InRange(Vector3.Distance(npcObject.transform.position, point), 0f, 10f);

        var hunter = new GameObject("Hunter");
        hunter.AddComponent<PhotonView>();
        var hunterCraft = hunter.AddComponent<SYSALIN.Space.SpaceCraft>();
        // The hunter stands at 0.8 of the NPC's position, on the line to the origin, so fleeing
        // means flying away from the origin.
        hunterCraft.transform.position = npcObject.transform.position * 0.8f;
        Assert.True(ai.ExecuteCommand(new CommandFleeFromTarget(hunterCraft)));
        // Frames run while flee is active, capped at 60 s; afterwards roam must be active again
        // with the hunter 300 to 310 units off, the maximum flee distance plus the last frame's
        // travel.
        while (Time.time < 60f && ai.ActiveBehaviour == flee)
            Engine.RunFrame();

        Assert.Same(roam, ai.ActiveBehaviour);
        Assert.InRange(Vector3.Distance(npcObject.transform.position, hunterCraft.transform.position), 300f, 310f);
    }

    // Job 35: a departing NPC takes its jump order into a jump of its own and, once turned,
    // charges it: the charge goes out to the clients each frame.
    [Fact]
    public void ADepartingNpcChargesItsOwnJump()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var sector = new GameSessionSector("Wreck", 1) { Location = new Vector3Int(2, 0, 0) };
        GameSessionSector.ClientSector = sector;
        GameSessionDataManager.ActiveSession.CurrentSessionCoordinates = sector.Location;
        var npcObject = new GameObject("Jumper");
        npcObject.AddComponent<PhotonView>();
        var npc = npcObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var jump = new Gameplay.NPC.AI.BehJumpToSector { objectToSpawnOnEntryPosition = new GameObjectRef() };
        var ai = npcObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        // Only the charge time is set: 2 s, far longer than the ten frames counted.
        ai.sharedData.Add(new Gameplay.NPC.AI.DataVoidJump { ChargeDuration = 2f });
        ai.InsertBehaviour(0, jump);
        ai.InsertBehaviour(1, new Gameplay.NPC.AI.BehIdle());
        Engine.RunFrames(1);
        var charges = 0;

        // The command sets up the jump at once: the NPC is the jumper and the given sector its
        // target.
        Assert.True(ai.ExecuteCommand(new Gameplay.NPC.AI.CommandVoidJump(sector)));
        Assert.Same(npc, ai.npcShip.CurrentVoidJump.Jumper);
        Assert.Same(sector, ai.npcShip.CurrentVoidJump.TargetSector);
        // Frames run until Charging begins, at most 600.
        for (int i = 0; i < 600 && jump.ActiveBehaviourStep != Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Charging; i++)
            Engine.RunFrame();
        // The handler is added once charging has begun, so ten charging frames must raise exactly
        // ten feedback changes.
        ai.ClientInteractFeedbackChanged += _ => charges++;
        Engine.RunFrames(10);

        Assert.Equal(10, charges);
    }

    // Job 39: a tap on the wheel button, shorter than the hold that opens the wheel, expresses
    // the default emote.
    [Fact]
    public void ATapOnTheWheelButtonExpressesTheDefaultEmote()
    {
        Engine.Reset();
        var weapons = new GameObject("Weapons");
        // The weapon controller stays inactive until all five of its input actions are given, each
        // a fresh action wrapped in a reference.
        weapons.SetActive(false);
        var controller = weapons.AddComponent<Gameplay.WeaponController>();
        controller.fireAction = UnityEngine.InputSystem.InputActionReference.Create(new UnityEngine.InputSystem.InputAction("Fire"));
        controller.reloadAction = UnityEngine.InputSystem.InputActionReference.Create(new UnityEngine.InputSystem.InputAction("Reload"));
        controller.inspectAction = UnityEngine.InputSystem.InputActionReference.Create(new UnityEngine.InputSystem.InputAction("Inspect"));
        controller.lightAction = UnityEngine.InputSystem.InputActionReference.Create(new UnityEngine.InputSystem.InputAction("Light"));
        controller.aimAction = UnityEngine.InputSystem.InputActionReference.Create(new UnityEngine.InputSystem.InputAction("Aim"));
        weapons.SetActive(true);
        var character = new GameObject("Character");
        // The character, with its wheel child, stays inactive until the wheel, both abilities and
        // the voice player are wired.
        character.SetActive(false);
        var wheelObject = new GameObject("EmoteWheel");
        wheelObject.transform.SetParent(character.transform);
        var wheel = wheelObject.AddComponent<EmoteWheel>();
        wheel.doc = wheelObject.AddComponent<UnityEngine.UIElements.UIDocument>();
        // The wheel's document gets an empty style sheet, and its prefab is loaded from the
        // wheel's UXML file.
        wheel.doc.rootVisualElement.styleSheets.Add(ScriptableObject.CreateInstance<UnityEngine.UIElements.StyleSheet>());
        wheel.Prefab = UnityEngine.UIElements.VisualTreeAsset.Load("src/EmoteWheel.uxml");
        wheel.uiAudio = wheelObject.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var locomotion = character.AddComponent<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>();
        var emote = locomotion.AddAbility<ExpressEmote>();
        var ability = locomotion.AddAbility<EmoteWheelAbility>();
        ability.emote = emote;
        ability.DefaultEmote = ScriptableObject.CreateInstance<Emote>();
        ability.DefaultEmote.name = "Salute";
        emote.voicePlayer = character.AddComponent<EmoteVoicePlayer>();
        emote.voicePlayer.voiceSource = character.AddComponent<AudioSource>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        emote.localPlayer = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        emote.localPlayer.faceEmoter = playerObject.AddComponent<SYSALIN.Game.Player.Emoter>();
        emote.localPlayer.bodyEmoter = playerObject.AddComponent<SYSALIN.Game.Player.Emoter>();
        // A press shorter than 0.2 s counts as a tap.
        ability.ShortClickTime = 0.2f;
        // The wheel action is a button on the keyboard's B key, enabled before it is wrapped for
        // the ability.
        var wheelAction = new UnityEngine.InputSystem.InputAction("EmoteWheel", UnityEngine.InputSystem.InputActionType.Button, "<Keyboard>/b");
        wheelAction.Enable();
        ability.wheelAction = UnityEngine.InputSystem.InputActionReference.Create(wheelAction);
        character.SetActive(true);
        Engine.RunFrames(2);

        // With the ability started, the button is pressed, held two frames (about 0.03 s, well
        // under 0.2 s) and released; with no further frame, the express ability holds the default
        // emote and is active.
        locomotion.TryStartAbility(ability);
        wheelAction.Press();
        Engine.RunFrames(2);
        wheelAction.Release();

        Assert.Same(ability.DefaultEmote, emote.emote);
        Assert.True(emote.IsActive);
    }

    // Job 25: a classifier added to a running quest goes on at once: its objective, made for it
    // in the quest's current sector, is ongoing with its main mission started.
    [Fact]
    public void AClassifierAddedToAQuestGoesOnAtOnce()
    {
        Engine.Reset();
        var quest = new Gameplay.Quests.Quest { currentSector = new GameSessionSector("Wreck", 1) };

        // AddClassifier makes one objective for the classifier in the quest's library, and with no
        // frame run it is already Ongoing with a main mission.
        var classifier = Gameplay.Quests.QuestExtensions.AddClassifier(quest, new SYSALIN.Game.Scenarios.Conditions.PlayerCountChanged(), "OBJC-HOLD-OUT");

        var objective = Assert.Single(quest.objectivesLibrary.Objectives);
        Assert.Contains(classifier, objective.Classifiers);
        Assert.Equal(SYSALIN.Game.Scenarios.ObjectiveState.Ongoing, objective.State);
        Assert.NotNull(objective.MainMission);
    }

    // Job 5: a mod put into a socket of the turret's mod rack puts its stat mods on the turret
    // once, and taking it out takes them off.
    [Fact]
    public void AModInTheTurretsRackModifiesTheTurretUntilTakenOut()
    {
        Engine.Reset();
        // MakeTurret is a private static helper of GameplayEarlyJobsTests, called by reflection
        // with 600f and null.
        var makeTurret = typeof(GameplayEarlyJobsTests).GetMethod("MakeTurret", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var turret = (Gameplay.CompositeWeapons.CompositeWeaponModule)makeTurret.Invoke(null, new object[] { 600f, null });
        // The turret's parent becomes a networked player ship, set as the turret's ParentShip.
        turret.transform.parent.gameObject.AddComponent<PhotonView>();
        turret.ParentShip = turret.transform.parent.gameObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        var rackPrefab = new GameObject("PART-MODRACK");
        // The rack prefab is inactive; its one socket gets a carrier, a socket actor that points
        // back at it, and a store transform under it.
        rackPrefab.SetActive(false);
        var socketObject = new GameObject("ModSocket");
        socketObject.transform.SetParent(rackPrefab.transform);
        socketObject.AddComponent<PhotonView>();
        var socketPrefab = socketObject.AddComponent<SYSALIN.Ship.Hull.ModSocket>();
        socketPrefab._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        socketPrefab.CarryablesSocketActor = socketObject.AddComponent<SYSALIN.Client.Ship.Interactions.CarryablesSocketActor>();
        socketPrefab.CarryablesSocketActor._socket = socketPrefab;
        socketPrefab._carryableStoreTransform = new GameObject("Store").transform;
        socketPrefab._carryableStoreTransform.SetParent(socketObject.transform);
        rackPrefab.AddComponent<Gameplay.CompositeWeapons.WeaponModRack>().ModSockets = new[] { socketPrefab };
        // The rack is registered in an UnlockContainer, and the turret's composite data refers to
        // it by parsing the same text as its name.
        ScriptableObject.CreateInstance<UnlockContainer>().TryRegisterAsset(rackPrefab.GetComponent<Gameplay.CompositeWeapons.WeaponModRack>());
        turret.CompositeDataRef.TryResolveValue<Gameplay.CompositeWeapons.CompositeWeaponData>().Data.ModRackElement = new WeaponModRackRef { guid = GUIDUnion.Parse("PART-MODRACK") };
        // PrebuildWeapon and two frames build the rack; the socket used is the built one in
        // InsideElementsCollection, not the prefab's.
        turret.PrebuildWeapon();
        Engine.RunFrames(2);
        var socket = turret.InsideElementsCollection.ModRack.ModSockets[0];
        // The damage before any mod is the baseline for both asserts.
        float damage = turret.Damage.Value;
        var modObject = new GameObject("Mod");
        modObject.AddComponent<PhotonView>();
        var mod = modObject.AddComponent<Gameplay.CompositeWeapons.CarryableMod>();
        // The mod adds a flat 25 damage and is the config of its own weapon attachment.
        mod.Modifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.Damage, StatModType.Flat, 25f, null) };
        modObject.AddComponent<Gameplay.CompositeWeapons.CompositeWeaponAttachment>().config = mod;
        Engine.RunFrames(1);

        // Inserting applies the +25 once and at once; releasing takes it off, back to the
        // baseline.
        socket.TryInsertCarryable(mod);
        Assert.Equal(damage + 25f, turret.Damage.Value);
        socket.TryReleaseCarryable();
        Assert.Equal(damage, turret.Damage.Value);
    }
}
