/*
 * Tests in this class build small Unity scenes by hand out of GameObjects and components, run the
 * engine for a set number of frames, then check the state of target locking, projectiles, effects,
 * modules, power, payloads, spawning and airlocks. Each test begins with Engine.Reset, and most
 * then join an offline Photon room so that PhotonViews and RPCs work without a server. Objects are
 * often built inactive, given their fields, and only then activated, so that their startup code
 * sees the assigned values. A few frames are run before each action so that startup has finished.
 * The Engine collection keeps these tests from running in parallel with each other.
 */
using System.Collections.Generic;
using Gameplay.Power;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using FMODUnity;
using Photon.Pun;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.PayloadLauncher;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Ship.Object;
using Opsive.UltimateCharacterController.Traits;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 20 of the ship and space part (sysalin-ship-space-game), each from its entry.
/// </summary>
[Collection("Engine")]
public class ShipJobsEarlyTests
{
    /// <summary>
    /// The crew's ship with its target-lock component, as the ship prefab holds it.
    /// </summary>
    static PlayerControlledShip MakePlayerShip(out TargetLockComponent locks)
    {
        // The ship and its lock component each sit on their own GameObject with their own
        // PhotonView. Faction 2 differs from MakeEnemy's faction 3, so every enemy here belongs to
        // a different faction than the crew's ship.
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.faction = 2;
        // The lock object is parented under the ship, as the summary describes. Callers reach the
        // component only through the out parameter.
        var lockObject = new GameObject("TargetLocks");
        lockObject.transform.SetParent(shipObject.transform);
        lockObject.AddComponent<PhotonView>();
        locks = lockObject.AddComponent<TargetLockComponent>();
        return ship;
    }

    /// <summary>
    /// Builds a targetable craft of faction 3 at the given position with an explicit ViewID.
    /// Callers pass distinct IDs (2001, 2002, 5001, 6001), so no two views share an ID within a
    /// test.
    /// </summary>
    static SpaceCraft MakeEnemy(string name, Vector3 position, int viewId)
    {
        var enemyObject = new GameObject(name);
        enemyObject.transform.position = position;
        enemyObject.AddComponent<PhotonView>().ViewID = viewId;
        var enemy = enemyObject.AddComponent<SpaceCraft>();
        enemy.faction = 3;
        enemy.isTargetable = true;
        return enemy;
    }

    // Job 20: the HUD's lock toggles a target into the next free slot, a second target takes the
    // next slot, and toggling the first again releases it.
    [Fact]
    public void TargetLockToggleFillsSlotsInOrderAndReleasesOnSecondToggle()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        MakePlayerShip(out var locks);
        var first = MakeEnemy("Raider", new Vector3(0, 0, 100), 2001);
        var second = MakeEnemy("Scout", new Vector3(0, 0, 200), 2002);
        // Two frames let the ship, the lock component and both craft run their startup before the
        // first toggle.
        Engine.RunFrames(2);
        TargetLock changed = null;
        // The handler keeps only the most recent lock that TargetLockChanged passed, so the next
        // assertion checks the event raised by the first toggle.
        locks.TargetLockChanged += l => changed = l;

        locks.ToggleTargetLock(first);
        Assert.Same(first, locks.TargetLocks[0].TargetObject);
        Assert.Same(locks.TargetLocks[0], changed);
        locks.ToggleTargetLock(second);
        Assert.Same(second, locks.TargetLocks[1].TargetObject);
        Assert.Equal(2, locks.GetLockAmount());
        // With both slots filled, the first valid missile target follows slot order, so the craft
        // in slot 0 wins.
        Assert.Same(first, locks.GetFirstValidMissileTarget());

        // Toggling an already locked target releases it. Slot 0 becomes Empty instead of the
        // second target sliding down into it, which is why the missile target then falls to the
        // craft that is still in slot 1.
        locks.ToggleTargetLock(first);
        Assert.Equal(TargetLockState.Empty, locks.TargetLocks[0].State);
        Assert.False(locks.IsTargetLocked(first));
        Assert.Same(second, locks.GetFirstValidMissileTarget());
    }

    /// <summary>
    /// Creates an empty GameObject parented under the given one. Its world position starts at the
    /// parent's origin until a test moves it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // Job 16: a crewman uses a medkit held in his hand; once its interaction time has run it adds
    // its health and oxygen to him, within their limits, and is used up.
    [Fact]
    public void AMedkitInUseHealsItsCarrierWhenTheInteractionTimeHasRun()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var crewman = new GameObject("Crewman");
        // The crewman stays inactive while its attributes and hand are set up, so its components
        // find them in place when activation runs their startup.
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>().ViewID = 4001;
        var attributes = crewman.AddComponent<AttributeManager>();
        // Health starts at 40 of 100 and oxygen at 30 of 60. With the kit's values this gives
        // health 40 + 25 = 65, under its limit, and oxygen 30 + 50 = 80, clamped to 60.
        attributes.Attributes = new[] { new Attribute("Health", 40f) { MaxValue = 100f }, new Attribute("Oxygen", 30f) { MaxValue = 60f } };
        crewman.AddComponent<AttributeController>();
        var hand = crewman.AddComponent<CarryablesSocket>();
        hand._carrier = crewman.AddComponent<Gameplay.Carryables.Carrier>();
        crewman.SetActive(true);
        var kitObject = new GameObject("Medkit");
        kitObject.AddComponent<PhotonView>().ViewID = 4002;
        var kit = kitObject.AddComponent<InteractiveCarryableCharacterAttributeModifier>();
        kit.HealthToAdd = 25f;
        kit.OxygenToAdd = 50f;
        // The 500 ms interaction time is why health is still 40 after 5 frames and has only
        // changed once 65 frames have run.
        kit.InteractionDurationMs = 500;
        kit.targetModuleCell = new ModuleCell(Vector3Int.zero);
        Engine.RunFrames(2);
        // Inserting without delay puts the kit in the crewman's hand at once, so StartInteraction
        // acts on a held item.
        hand.InsertImmediate(kit, false);

        kit.StartInteraction();
        Engine.RunFrames(5);
        Assert.Equal(40f, attributes.GetAttribute("Health").Value);
        Engine.RunFrames(60);
        Assert.Equal(65f, attributes.GetAttribute("Health").Value);
        Assert.Equal(60f, attributes.GetAttribute("Oxygen").Value);
        // Unity's overloaded equality reports a destroyed object as null, so this checks that the
        // kit was destroyed once it was used.
        Assert.True(kit == null);
    }

    // Job 7: a projectile fired by the crew's ship passes through its own hull harmlessly and
    // deals its damage to the craft it strikes, then is spent.
    [Fact]
    public void AProjectileDamagesTheCraftItStrikesButNotTheShipThatFiredIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var owner = MakePlayerShip(out _);
        // Both ships get colliders so that each collision call below can pass a real Collider.
        owner.gameObject.AddComponent<BoxCollider>();
        var enemy = MakeEnemy("Raider", new Vector3(0, 0, 100), 5001);
        enemy.gameObject.AddComponent<BoxCollider>();
        enemy.MaxHitPoints = new ModifiableFloat(100f);
        var shellObject = new GameObject("Shell");
        shellObject.AddComponent<PhotonView>().ViewID = 5002;
        var shell = shellObject.AddComponent<LegacyWeaponProjectile>();
        shell.damage = 30f;
        shell.damageType = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        Engine.RunFrames(2);
        // The owner passed here is the ship that the shell must ignore when it collides with it.
        shell.Launch(owner, PhotonNetwork.LocalPlayer);

        // A hit on the owning ship must leave the enemy's hit points alone and must not spend the
        // shell.
        shell.CollisionStartSpatialObject(owner, owner.GetComponent<Collider>());
        Assert.Equal(100f, enemy.HitPoints);
        Assert.True(shell != null);
        // Striking the enemy deals 30 damage, so its hit points go from 100 to 70.
        shell.CollisionStartSpatialObject(enemy, enemy.GetComponent<Collider>());
        // One frame is needed because Unity carries out Destroy at the end of the frame, and only
        // after that does the shell compare equal to null.
        Engine.RunFrames(1);
        Assert.Equal(70f, enemy.HitPoints);
        Assert.True(shell == null);
    }

    // Job 7: the lead point for a crossing target lies where the target will be when the shot
    // arrives.
    [Fact]
    public void TheLeadPointIsWhereTheMovingTargetWillBeWhenTheShotArrives()
    {
        // Shooter at the origin, target at (0,0,100) moving at (10,0,0), and shot speed 50. The
        // shot's flight time t solves (10t)² + 100² = (50t)², which gives 2400t² = 10000 and t ≈
        // 2.041, so the lead point is about (20.41, 0, 100).
        var lead = ProjectileUtils.PointAheadOfMovingTarget(Vector3.zero, new Vector3(0, 0, 100), new Vector3(10, 0, 0), 50f);
        Assert.Equal(20.41f, lead.x, 2);
        Assert.Equal(100f, lead.z, 3);
        // The distance to the lead point must equal shot speed times flight time, with the flight
        // time recovered as lead.x / 10 from the target's x speed.
        Assert.Equal(50f * (lead.x / 10f), lead.magnitude, 2);
    }

    // Job 9: a damage-over-time effect spawned onto a craft wears its part down while it lasts
    // and ends by itself after its duration.
    [Fact]
    public void ADamageOverTimeEffectHurtsItsTargetOnlyForItsDuration()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var craft = MakeEnemy("Raider", Vector3.zero, 6001);
        var part = craft.gameObject.AddComponent<DestroyableComponent>();
        // The part is linked back to the craft it belongs to.
        part._orbitObject = craft;
        part.MaxHitPoints = new ModifiableFloat(100f);
        part.HitPoints = 100f;
        var holderObject = new GameObject("Jamming");
        holderObject.transform.SetParent(craft.transform);
        var holder = holderObject.AddComponent<EffectDistributor>();
        holder.effect = new DamageOverTime { damagePerTick = 30f, Duration = 1000 };
        // The effect's start time is stamped with the current server time just before the spawn
        // callback runs.
        holder.initTimestamp = PhotonNetwork.ServerTimestamp;
        Engine.RunFrames(1);

        // The holder was added as a plain component rather than spawned over the network, so the
        // test calls the spawn callback directly, with the local player as sender and the current
        // server time.
        holder.OnPhotonInstantiate(new PhotonMessageInfo(PhotonNetwork.LocalPlayer, PhotonNetwork.ServerTimestamp, null));
        Engine.RunFrames(30);
        // The range only requires that damage has started and that the part has lost at most 40
        // points, which leaves room for frame timing.
        Assert.InRange(part.HitPoints, 60f, 99f);
        Engine.RunFrames(120);
        var afterEnd = part.HitPoints;
        // Once the effect has ended, the holder has destroyed itself, and the final 30 frames
        // confirm that no further damage lands.
        Assert.InRange(afterEnd, 60f, 75f);
        Assert.True(holder == null);
        Engine.RunFrames(30);
        Assert.Equal(afterEnd, part.HitPoints);
    }

    // Job 11: the crew's upgrade order raises the fabricator a tier; the upgrade ends by itself
    // once its time has run, so a further upgrade may follow.
    [Fact]
    public void AFabricatorUpgradeEndsAfterItsDurationAtTheNextTier()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var go = new GameObject("Fabricator");
        go.SetActive(false);
        go.AddComponent<PhotonView>().ViewID = 7001;
        var provider = go.AddComponent<CarryablesSocketProvider>();
        // The fabricator's socket provider is given an empty socket list, so it holds no sockets.
        provider.Sockets = new List<CarryablesSocket>();
        var module = go.AddComponent<FabricatorModule>();
        module.UpgradeProcessDuration = 2f;
        // Three tiers are added so that an upgrade to tier 1 has a tier to reach, with room for
        // further upgrades.
        for (int i = 0; i < 3; i++)
        {
            module.upgradeTiers.Add(new FabricatorModule.FabricatorTier());
        }
        go.SetActive(true);
        Engine.RunFrames(1);
        // -1 marks that OnFabricatorUpgradeEnded has not fired yet. Any tier it reports replaces
        // it.
        int ended = -1;
        module.OnFabricatorUpgradeEnded += tier => ended = tier;

        // The assertions directly after this call show that, in the offline room, the RPC takes
        // effect without running any frames: the tier is already 1 and the upgrade is in progress.
        module.photonView.RPC(nameof(FabricatorModule.UpgradeInternal), RpcTarget.All);
        Assert.Equal(1, module.CurrentTier);
        Assert.True(module.isUpgrading);
        Engine.RunFrames(60);
        // After 60 frames the 2-unit upgrade duration has not yet run out, so the end event has
        // not fired.
        Assert.Equal(-1, ended);
        Engine.RunFrames(120);
        Assert.False(module.isUpgrading);
        // The end event reports the tier the upgrade reached, which is 1.
        Assert.Equal(1, ended);
    }

    // Job 14: deconstructing a module turns it back into a build box, which its build socket
    // then holds.
    [Fact]
    public void DeconstructingAModuleLeavesABuildBoxInItsSocket()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var socketObject = new GameObject("CellSocket");
        socketObject.SetActive(false);
        socketObject.AddComponent<PhotonView>().ViewID = 8001;
        var socket = socketObject.AddComponent<BuildSocket>();
        // The build socket needs a carrier to hold the box that deconstruction puts into it.
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        socketObject.SetActive(true);
        var moduleObject = new GameObject("Vent");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>().ViewID = 8002;
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        moduleObject.SetActive(true);
        Engine.RunFrames(1);

        // The module is deconstructed straight into this socket, and one frame later the socket's
        // payload is the new box.
        var box = SYSALIN.Game.Deconstruct.CreateBuildBox(module, socket);
        Engine.RunFrames(1);
        Assert.True(box != null);
        Assert.Same(box, socket.Payload);
        // The box records the deconstructed module's asset GUID, so the module it came from can be
        // identified.
        Assert.Equal(module.assetGuid, box.moduleRef.GUID);
    }

    // A module that cannot take its sockets is refused: for being out of reach only when the
    // socket lies beyond the hull's disc, else as an invalid placement, and never allowed.
    [Fact]
    public void AMultiCellModuleWithoutItsNeighbourSocketsIsRefusedAndOnlyOutOfReachIsOutsideTheSphere()
    {
        Engine.Reset();
        // No room is joined, because placement checks run without networking. The hull sits at the
        // world origin, so the socket's x coordinate is its distance from the hull.
        var hull = new GameObject("Hull").AddComponent<ShipHull>();
        var socket = new GameObject("CellSocket").AddComponent<BuildSocket>();
        socket.transform.SetParent(hull.transform);
        var prefabObject = new GameObject("Reactor");
        // The prefab stays inactive so that none of its startup code runs while placement is
        // checked.
        prefabObject.SetActive(false);
        var prefab = prefabObject.AddComponent<MultiCellModule>();

        socket.transform.position = new Vector3(10, 0, 0);
        Assert.Equal(ConstructResult.InvalidPlacement, SYSALIN.Game.ConstructModule.CanPlaceModule(prefab, socket));
        // DiscRadius + 10 puts the socket 10 units beyond the hull's disc, and that position alone
        // yields OutsideSphere.
        socket.transform.position = new Vector3(hull.DiscRadius + 10, 0, 0);
        Assert.Equal(ConstructResult.OutsideSphere, SYSALIN.Game.ConstructModule.CanPlaceModule(prefab, socket));
    }

    // Job 5: a battery being carried recharges at its rate up to its capacity, and stops when the
    // carrier lets go.
    [Fact]
    public void ACarriedBatteryRechargesUpToItsCapacityUntilItIsPutDown()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The scene's scheduler ticks the recharge.
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var batteryObject = new GameObject("Battery");
        batteryObject.SetActive(false);
        batteryObject.AddComponent<PhotonView>().ViewID = 9001;
        var battery = batteryObject.AddComponent<PowerResourceContainer>();
        // The battery starts at 300, which is the base for the recharge ranges asserted below.
        battery.startingAmount = 300f;
        battery.BatteryRechargeStarted = new UnityEngine.Events.UnityEvent<PowerResourceContainer>();
        battery.BatteryRechargeEnded = new UnityEngine.Events.UnityEvent<PowerResourceContainer>();
        batteryObject.SetActive(true);
        Engine.RunFrames(1);

        // Recharging is started with no carrier argument, and the scheduler created above advances
        // it each tick.
        battery.BeginRecharge(null);
        Engine.RunFrames(30);
        Assert.InRange(battery.Amount, 330f, 380f);
        Engine.RunFrames(60);
        // After 90 frames the amount has stopped at exactly 389, the value the test treats as the
        // battery's capacity.
        Assert.Equal(389f, battery.Amount);
        // The amount is lowered to 100 before recharging stops, so any later gain would show up;
        // 30 further frames leave it unchanged.
        battery.SetAmount(100f);
        battery.StopRecharge(null);
        Engine.RunFrames(30);
        Assert.Equal(100f, battery.Amount);
    }

    // Job 8: a payload launched from its loader travels out along the launch path, is launched
    // and then triggered by the master.
    [Fact]
    public void ALaunchedPayloadTravelsOutThenIsLaunchedAndTriggered()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        MakePlayerShip(out _);
        var launcherObject = new GameObject("Launcher");
        launcherObject.SetActive(false);
        launcherObject.AddComponent<PhotonView>().ViewID = 9101;
        var loaderObject = Child(launcherObject, "Loader");
        var socket = loaderObject.AddComponent<CarryablesSocket>();
        socket._carrier = loaderObject.AddComponent<Gameplay.Carryables.Carrier>();
        var provider = loaderObject.AddComponent<CarryablesSocketProvider>();
        // The loader's provider holds just this one socket, and the loader is pointed at that
        // provider.
        provider.Sockets = new List<CarryablesSocket> { socket };
        var loader = loaderObject.AddComponent<PayloadLauncherLoader>();
        loader.socketProvider = provider;
        // The end point sits 10 units ahead of the launcher, and the socket takes 0.2 of travel
        // time to reach it.
        loader.socketEndLocalLocation = Child(launcherObject, "End").transform;
        loader.socketEndLocalLocation.localPosition = new Vector3(0, 0, 10);
        loader.socketTravelTime = 0.2f;
        loader.OnPayloadAdded = new UnityEngine.Events.UnityEvent<SYSALIN.Objects.CarryableObject>();
        loader.OnPayloadRemoved = new UnityEngine.Events.UnityEvent<SYSALIN.Objects.CarryableObject>();
        var launcher = launcherObject.AddComponent<PayloadLauncherModule>();
        launcher.PowerDrain = launcherObject.AddComponent<PowerDrain>();
        launcher.Loaders = new List<PayloadLauncherLoader> { loader };
        launcher.LaunchStateIndicator = new ChangeResponsiveBool();
        // Launcher and loader are wired both ways: the launcher lists this loader, and the loader
        // refers back to the launcher.
        loader.payloadLauncherModule = launcher;
        launcherObject.SetActive(true);
        var payloadObject = new GameObject("Decoy");
        payloadObject.AddComponent<PhotonView>().ViewID = 9102;
        var payload = payloadObject.AddComponent<Payload>();
        Engine.RunFrames(1);
        Payload launched = null, triggered = null;
        payload.OnLaunched += p => launched = p;
        payload.OnTriggered += p => triggered = p;
        socket.InsertImmediate(payload, false);

        // Launching first moves the payload out along the path, so after 2 frames it has not yet
        // been reported as launched.
        loader.LaunchPayload();
        Engine.RunFrames(2);
        Assert.Null(launched);
        Engine.RunFrames(30);
        // After 32 frames the payload rests at the end point and has been launched. After 45 more
        // frames it has also been triggered.
        Assert.Equal(new Vector3(0, 0, 10), payload.transform.localPosition);
        Assert.Same(payload, launched);
        Engine.RunFrames(45);
        Assert.Same(payload, triggered);
    }

    // Job 15: a mod placed in a module's socket reaches the module's mod provider, and leaves it
    // again when taken out; other carryables are not mods.
    [Fact]
    public void AModPlacedInAModuleSocketReachesItsModProviderUntilRemoved()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var moduleObject = new GameObject("Engine");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>().ViewID = 9201;
        var socketObject = Child(moduleObject, "ModSlot");
        var socket = socketObject.AddComponent<CarryablesSocket>();
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        var provider = moduleObject.AddComponent<CarryablesSocketProvider>();
        provider.Sockets = new List<CarryablesSocket> { socket };
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        // The module receives the socket provider whose socket holds mods, and the mod provider is
        // reached through the module.
        module.SocketProvider = provider;
        moduleObject.SetActive(true);
        var modObject = new GameObject("OverclockMod");
        modObject.AddComponent<PhotonView>().ViewID = 9202;
        var mod = modObject.AddComponent<ModifierCarryable>();
        Engine.RunFrames(1);
        int changes = 0;
        // Counts each ModAbilitiesChanged event, so insertion and removal must each raise it
        // exactly once.
        module.ModProvider.ModAbilitiesChanged += () => changes++;

        socket.InsertImmediate(mod, true);
        // Insertion updates the mod provider without running any frames: it holds only this mod,
        // and exactly one change has been raised.
        Assert.Same(mod, Assert.Single(module.ModProvider.ModifierCarryables));
        Assert.Equal(1, changes);
        socket.EjectCarryable(Vector3.zero);
        // Removal after ejection shows up only after a frame has run.
        Engine.RunFrames(1);
        Assert.Empty(module.ModProvider.ModifierCarryables);
        Assert.Equal(2, changes);
    }

    // Job 17: destroying the local character removes it from the room and frees the player to
    // spawn again.
    [Fact]
    public void DestroyingTheLocalCharacterRemovesItFromTheRoom()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var spawnObject = new GameObject("SpawnSystem");
        spawnObject.AddComponent<PhotonView>().ViewID = 9301;
        var spawnSystem = spawnObject.AddComponent<SYSALIN.Game.Player.SpawnSystem>();
        var character = new GameObject("PlayerCharacter");
        character.AddComponent<PhotonView>().ViewID = 9302;
        // The local player's TagObject is pointed at the character's transform, and that link is
        // what DestroyLocalCharacter acts on.
        PhotonNetwork.LocalPlayer.TagObject = character.transform;
        Engine.RunFrames(1);

        spawnSystem.DestroyLocalCharacter();
        Engine.RunFrames(1);
        Assert.True(character == null);
        // Destroying the character also clears the player's TagObject, so no stale reference is
        // left for spawning again.
        Assert.Null(PhotonNetwork.LocalPlayer.TagObject);
        // A second call with no character left must not throw, since any exception would fail the
        // test.
        spawnSystem.DestroyLocalCharacter();
    }

    // Job 18: the airlock panel's switch fills the airlock with the ship's air, and flipped again
    // lets it out to space.
    [Fact]
    public void TheAirlockSwitchPressurizesToTheShipThenVentsToSpace()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var airlockObject = new GameObject("Airlock");
        airlockObject.SetActive(false);
        airlockObject.AddComponent<PhotonView>().ViewID = 9401;
        var airlock = airlockObject.AddComponent<SYSALIN.Client.Ship.Airlock>();
        airlock.airlockAtmospherePoint = Child(airlockObject, "Inside").AddComponent<Gameplay.Atmosphere.RoomPoint>();
        airlock.shipAtmospherePoint = Child(airlockObject, "ShipSide").AddComponent<Gameplay.Atmosphere.RoomPoint>();
        airlock.airlockController = airlockObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.AirlockController>();
        // The controller is given the airlock's PhotonView explicitly.
        airlock.airlockController.photonView = airlockObject.GetComponent<PhotonView>();
        var panel = Child(airlockObject, "Panel").AddComponent<SYSALIN.Client.Ship.AirlockButtonPanel>();
        panel._airlock = airlock;
        airlockObject.SetActive(true);
        // The ship side holds one standard atmosphere, 101325 Pa, and the airlock starts at 0.
        airlock.shipAtmospherePoint.Atmosphere.pressure = 101325f;
        airlock.airlockAtmospherePoint.Atmosphere.pressure = 0f;
        Engine.RunFrames(1);

        panel.OnPressurizationSwitchFlipped();
        Engine.RunFrames(150);
        // A filled airlock reads a pressure of 1, matching the ship side's one atmosphere. After
        // the second flip and venting, it reads 0.
        Assert.Equal(1f, airlock.Pressure, 3);
        panel.OnPressurizationSwitchFlipped();
        Engine.RunFrames(150);
        Assert.Equal(0f, airlock.Pressure, 3);
    }

    [Fact]
    public void TheFabricatorUpgradeVisualsRaiseTheirStartWhenAForcedTierUpgradeBegins()
    {
        Engine.Reset();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        // The hull's ship field points at the PlayerControlledShip on the same object, and the
        // fabricator is parented under that ship.
        shipObject.AddComponent<ShipHull>().ship = shipObject.AddComponent<PlayerControlledShip>();
        var fabricator = new GameObject("Fabricator");
        fabricator.SetActive(false);
        fabricator.transform.SetParent(shipObject.transform);
        fabricator.AddComponent<PhotonView>();
        var module = fabricator.AddComponent<FabricatorModule>();
        module.PowerDrain = fabricator.AddComponent<PowerDrain>();
        var socket = fabricator.AddComponent<CarryablesSocket>();
        socket._carrier = fabricator.AddComponent<Gameplay.Carryables.Carrier>();
        // The socket's store transform is a separate object that is not part of the fabricator's
        // hierarchy.
        socket._carryableStoreTransform = new GameObject("Store").transform;
        module.upgradeTiers.Add(new FabricatorModule.FabricatorTier());
        fabricator.SetActive(true);
        // The visual handler sits on its own object and reaches the fabricator only through this
        // field.
        var visuals = new GameObject("Chamber").AddComponent<FabricatorUpgradeVisualHandler>();
        visuals.fabricatorModule = module;
        visuals.chamberAnimator = visuals.gameObject.AddComponent<Animator>();
        visuals.scarabTier2 = new GameObject("Scarab2");
        visuals.scarabTier3 = new GameObject("Scarab3");
        visuals.FabricationStarted = new UnityEngine.Events.UnityEvent();
        visuals.FabricationEnded = new UnityEngine.Events.UnityEvent();
        int started = 0;
        visuals.FabricationStarted.AddListener(() => started++);
        // After startup no fabrication start has been raised, so the count below comes only from
        // the forced tier change.
        Engine.RunFrames(1);
        Assert.Equal(0, started);

        // No frames run between setting the tier and the assertion, so FabricationStarted must be
        // raised from within SetFabricatorTier itself.
        module.SetFabricatorTier(1);

        Assert.Equal(1, started);
    }
}
