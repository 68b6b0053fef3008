/*
 * Drives the game's NPC classes through whole engine frames to check late NPC jobs:
 * reinforcements, weapon volleys and patterns, guided projectiles, the director's spawning and
 * debuffs. BoltWeapon, ArmedNpc and Raider build the pieces: a weapon whose shot resolves a
 * registered bolt asset, a craft whose shooter holds that weapon at its own position, and a target
 * craft. Each test starts from Engine.Reset, and those that fire or spawn join an offline room
 * first. Handlers added to static events, and the static intensity table, are removed in finally
 * blocks so they can't reach later tests in the shared engine collection.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.NPC.AI;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The NPC jobs left: reinforcements spawning their units, NPC weapons
/// firing their volleys, and the other late NPC and gameplay jobs, through the game's own classes as
/// a scene holds them.
/// </summary>
[Collection("Engine")]
public class NpcLeftoverTests
{
    /// <summary>
    /// An NPC weapon (two shots a second, 500 m reach) whose one shot fires the PROJ-NPC-BOLT
    /// projectile, registered here as an asset, from the fire position.
    /// </summary>
    internal static Gameplay.NPC.NpcWeapon BoltWeapon(Transform firePosition)
    {
        // The bolt is a template that copies are made from, not a live projectile, so it is named
        // after the asset and made inactive before any component is added.
        var boltObject = new GameObject("PROJ-NPC-BOLT");
        boltObject.SetActive(false);
        boltObject.AddComponent<PhotonView>();
        var boltBody = boltObject.AddComponent<OrbitObject>();
        boltObject.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectile>();
        // The registration must succeed, or no shot could resolve its projectile and every firing
        // test would fail with no clear cause.
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(boltBody));
        // Accuracy 100 and the 1.0 range multiplier let the weapon shoot at its full 500 m reach.
        return new Gameplay.NPC.NpcWeapon
        {
            FireRate = new Gameplay.Utilities.ModifiableFloat(2f),
            Range = new Gameplay.Utilities.ModifiableFloat(500f),
            Accuracy = new Gameplay.Utilities.ModifiableFloat(100f),
            CanShootRangeMultiplier = 1f,
            ProjectileConfig = new Gameplay.NPC.NpcWeapon.ProjectileSpawnConfig { FirePosition = firePosition },
            Projectile = new MonoBehaviourRef(),
            Shots = new List<SYSALIN.Game.SpaceObjects.Controllers.ShotConfig>
            {
                new SYSALIN.Game.SpaceObjects.Controllers.ShotConfig
                {
                    // The ref is parsed from the same name given to the bolt object, so this shot
                    // resolves to the registered bolt. The zero spreads below keep each shot's
                    // direction exact, which the pattern test relies on when it measures an angle.
                    projectileRef = new MonoBehaviourRef { guid = GUIDUnion.Parse("PROJ-NPC-BOLT") },
                    SpreadVertical = new Gameplay.Utilities.ModifiableFloat(0f),
                    SpreadHorizontal = new Gameplay.Utilities.ModifiableFloat(0f),
                },
            },
        };
    }

    /// <summary>
    /// An NPC craft (body, mover and shooter) whose shooter holds one BoltWeapon.
    /// </summary>
    static (GameObject npcObject, SYSALIN.Game.SpaceObjects.Controllers.NpcShooter shooter, Gameplay.NPC.NpcWeapon weapon) ArmedNpc(string name)
    {
        var npcObject = new GameObject(name);
        npcObject.AddComponent<PhotonView>();
        var npc = npcObject.AddComponent<SpaceCraft>();
        // Gravity is off so the craft isn't pulled down between frames and stays where the tests
        // expect it.
        npcObject.AddComponent<Rigidbody>().useGravity = false;
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var shooter = npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        // The fire position is the craft's own transform, so shots leave from where the craft is.
        var weapon = BoltWeapon(npc.transform);
        // This weapon is the shooter's index 0, which ShootTarget(0, …) and the interceptor's
        // ProjectileIndicesToFire { 0 } both use.
        shooter.Weapons.Add(weapon);
        return (npcObject, shooter, weapon);
    }

    /// <summary>
    /// A craft at position for the NPCs to aim at.
    /// </summary>
    static SpaceCraft Raider(Vector3 position)
    {
        var raider = new GameObject("Raider");
        raider.AddComponent<PhotonView>();
        var raiderCraft = raider.AddComponent<SpaceCraft>();
        // The position is set after the components are added.
        raiderCraft.transform.position = position;
        return raiderCraft;
    }

    // Job 34: a reinforcer ordered against a raider brings in its entry's three units around
    // itself, on its side, sends them at the raider, and brings no more while
    // they live.
    [Fact]
    public void AReinforcerBringsInItsUnitsAndSendsThemAtTheTarget()
    {
        Engine.Reset();
        // Reinforcements are created over the network layer, so the test needs a room, and an
        // offline one serves.
        Rooms.JoinOfflineRoom();
        var prefabObject = new GameObject("SHIP-ENMY-REINF");
        prefabObject.AddComponent<PhotonView>();
        var prefab = prefabObject.AddComponent<AIOrbitObject>();
        // The prefab sits 5000 m away, well outside the 20–500 m ring checked below, so a unit
        // found in that ring can't be the prefab left where it was.
        prefab.transform.position = new Vector3(5000, 0, 0);
        // The prefab carries its own AI with an approach behaviour, so each spawned copy can take
        // the aggressive move it is sent.
        var unitAi = prefabObject.AddComponent<NpcAI>();
        unitAi.InsertBehaviour(0, new BehApproachTarget());
        unitAi.InsertBehaviour(1, new BehIdle());
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefab));
        // The entry asks for three units, and both intensities in the profile below are set to
        // that same 3.
        var entry = new SpawnerUnitEntry { ObjectRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-REINF") }, AmountsToSpawn = 3, TargetCount = 3 };

        var summonerObject = new GameObject("Summoner");
        summonerObject.AddComponent<PhotonView>();
        var summoner = summonerObject.AddComponent<AIOrbitObject>();
        // Faction 4 is checked on every spawned unit to show that the units take the summoner's
        // side.
        summoner.Faction = 4;
        summoner.Level = 2;
        var profile = ScriptableObject.CreateInstance<SpawnerProfile>();
        profile.ProfileData = new SpawnerProfileData
        {
            Identifier = new ScriptableObjectRef(),
            InitialTargetIntensity = 3,
            MaxTargetIntensity = 3,
            PossibleUnitsToSpawn = new List<SpawnerUnitEntry> { entry },
        };
        // isSetupByProfile makes the behaviour take its units from the profile. The distance
        // limits set the ring around the summoner where units appear.
        var reinforce = new BehSpawnReinforcements { profile = profile, isSetupByProfile = true, duration = 10, MinReinforceDistance = 20f, MaxReinforceDistance = 500f };
        var ai = summonerObject.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, reinforce);
        ai.InsertBehaviour(1, new BehIdle());
        var raiderCraft = Raider(new Vector3(0, 0, 300));
        // One frame first lets the AI and the craft start before the command arrives.
        Engine.RunFrames(1);

        // The attack order is what starts the reinforcement, so no unit exists before this call.
        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        Engine.RunFrames(1);

        // The reinforce action keeps its live units grouped under the entry that made them.
        var units = reinforce.reinforceAction.activeUnits[entry];
        Assert.Equal(3, units.Count);
        foreach (var unit in units.Cast<AIOrbitObject>())
        {
            Assert.NotSame(prefab, unit);
            // The 0.1 m slack on each side allows for float error at the 20 m and 500 m limits.
            Assert.InRange(Vector3.Distance(unit.transform.position, summoner.transform.position), 19.9f, 500.1f);
            Assert.Equal(4, unit.Faction);
            // Each unit is sent at the summoner's own target, as an aggressive move.
            Assert.Same(raiderCraft, ((CommandAggressiveMove)unit.ai.CurrentCommand).Target);
        }
        Engine.RunFrames(30);
        // After 30 more frames there are still exactly three copies. Copies are found by the
        // prefab's name prefix, and the prefab itself is excluded by reference, since it matches
        // the same prefix.
        Assert.Equal(3, Object.FindObjectsOfType<AIOrbitObject>().Count(o => o.name.StartsWith("SHIP-ENMY-REINF") && o != prefab));
    }

    // Job 31: the interceptor's weapon runs its fire timer on the owner, so once the interceptor
    // is in reach of its target its volley attack fires the weapon's shots.
    [Fact]
    public void AnInterceptorInReachFiresItsWeaponsVolleys()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var (npcObject, shooter, weapon) = ArmedNpc("Interceptor");
        var shots = 0;
        // Shots are counted through the weapon's spawn event, so a weapon that never fires leaves
        // the count at 0.
        weapon.OnWeaponProjectileSpawned += _ => shots++;
        // Two volleys are set, and only the weapon at index 0 is fired.
        var intercept = new BehIntercept { AmountVolleysToFire = 2, ReachDistancePercentOffset = 0.5f, FlyByDistance = 150, ProjectileIndicesToFire = new List<int> { 0 } };
        var ai = npcObject.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, intercept);
        ai.InsertBehaviour(1, new BehIdle());
        // Without a movement controller the NPC couldn't close the 400 m to the raider.
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 60f, Acceleration = 60f, MaxAngularVelocity = 180f };
        var raiderCraft = Raider(new Vector3(0, 0, 400));
        Engine.RunFrames(1);

        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        // The 900-frame cap keeps the test finite if the interceptor never reaches its attack
        // step; the asserts below then fail instead.
        for (int i = 0; i < 900 && intercept.ActiveBehaviourStep != BehIntercept.InterceptorAttackStep.AttackingTarget; i++)
        {
            Engine.RunFrame();
        }
        // No shot is fired before the attack step, so any shots counted later came from the volley
        // attack.
        Assert.Equal(0, shots);
        Engine.RunFrames(60);

        // Sixty frames give the weapon, at two shots a second, time for its fire timer to release
        // at least one shot.
        Assert.True(shots > 0);
    }

    // An auto-firing weapon holds its fire while its shooter has no target, and fires once the
    // shooter has one.
    [Fact]
    public void AnAutoFiringWeaponHoldsItsFireUntilItsShooterHasATarget()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var (npcObject, shooter, weapon) = ArmedNpc("Turret");
        // AutoShoot has the weapon fire on its own timer, with no behaviour or command asking it
        // to.
        weapon.AutoShoot = true;
        var shots = 0;
        weapon.OnWeaponProjectileSpawned += _ => shots++;
        var raiderCraft = Raider(new Vector3(0, 0, 300));
        var errors = new List<System.Exception>();
        // Exceptions the engine reports during frames are collected, so an error with no target
        // fails the test instead of passing unseen.
        Engine.ExceptionReported += errors.Add;
        try
        {
            Engine.RunFrames(60);
            Assert.Empty(errors);
            // With no target there are no shots and no errors over a full 60 frames.
            Assert.Equal(0, shots);

            // Setting the target directly on the shooter is the only change made before the second
            // run of frames.
            shooter.SetCurrentTarget(raiderCraft);
            Engine.RunFrames(60);
        }
        finally
        {
            // The handler is removed even when an assert fails, so later tests don't add to this
            // list.
            Engine.ExceptionReported -= errors.Add;
        }

        Assert.Empty(errors);
        Assert.True(shots > 0);
    }

    // A shoot pattern set on the weapon at run time fires its shots around the aim at the
    // target: a shot set 30 degrees off straight ahead leaves 30 degrees off the line to the
    // target.
    [Fact]
    public void AWeaponsPatternOverrideFiresItsShotsAroundTheAimAtTheTarget()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var (npcObject, shooter, weapon) = ArmedNpc("Gunship");
        // The override's one shot points 30° to the side of straight ahead, turned about the
        // vertical axis.
        weapon.customShootPatternOverride = new ListOfPositionsAndDirectionsToTargetShootPattern
        {
            positionsAndDirections = new List<ListOfPositionsAndDirectionsToTargetShootPattern.PositionAndDirection>
            {
                new ListOfPositionsAndDirectionsToTargetShootPattern.PositionAndDirection { Direction = Quaternion.Euler(0f, 30f, 0f) * Vector3.forward },
            },
        };
        // The raider lies on the +x axis from the gunship at the origin, so the line to the target
        // is Vector3.right.
        var raiderCraft = Raider(new Vector3(300, 0, 0));
        var directions = new List<Vector3>();
        System.Action<SYSALIN.Game.SpaceObjects.Controllers.ShootCommand, SYSALIN.Space.Projectiles.SyncedProjectile> onSpawned =
            (command, _) => directions.Add(command.FireDirection);
        // The static spawn event gives the test each shot's ShootCommand, whose FireDirection is
        // what the pattern changes.
        SYSALIN.Game.SpaceObjects.Controllers.CombatUtils.ProjectileSpawned += onSpawned;
        try
        {
            Engine.RunFrames(1);
            shooter.ShootTarget(0, raiderCraft);
            // Two frames give the shot time to be spawned and reported.
            Engine.RunFrames(2);
        }
        finally
        {
            SYSALIN.Game.SpaceObjects.Controllers.CombatUtils.ProjectileSpawned -= onSpawned;
        }

        // The pattern holds one position and direction, so exactly one shot is expected.
        var direction = Assert.Single(directions);
        // Worked through: the aim is +x and the pattern turns it 30°, so the shot leaves 30° from
        // Vector3.right, within 1° of slack.
        Assert.Equal(30f, Vector3.Angle(Vector3.right, direction), 1f);
    }

    // Job 24: a guided projectile a gunship fires at a raider flies on from where it was shot.
    [Fact]
    public void AGuidedProjectileFliesOnFromWhereItWasShot()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var missileObject = new GameObject("PROJ-NPC-GUIDED");
        missileObject.SetActive(false);
        missileObject.AddComponent<PhotonView>();
        var missileBody = missileObject.AddComponent<OrbitObject>();
        // The guided component replaces the plain synced projectile that BoltWeapon's bolt uses,
        // and the check below sees it through its SyncedProjectile base.
        var guided = missileObject.AddComponent<SYSALIN.Space.Projectiles.GuidedProjectile>();
        guided.Speed = new Gameplay.Utilities.ModifiableFloat(100f);
        guided.MovementArcLength = 10f;
        var collider = new GameObject("Hitbox").AddComponent<SphereCollider>();
        // The 50 m hitbox is a child of the missile, so it moves with it.
        collider.radius = 50f;
        collider.transform.SetParent(missileObject.transform);
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(missileBody));
        var (_, shooter, weapon) = ArmedNpc("Gunship");
        // The weapon's only shot is pointed at the guided asset in place of the bolt.
        weapon.Shots[0].projectileRef = new MonoBehaviourRef { guid = GUIDUnion.Parse("PROJ-NPC-GUIDED") };
        var raiderCraft = Raider(new Vector3(0, 0, 300));
        // The spawn event hands back the projectile actually created, not the template.
        SYSALIN.Space.Projectiles.SyncedProjectile missile = null;
        System.Action<SYSALIN.Game.SpaceObjects.Controllers.ShootCommand, SYSALIN.Space.Projectiles.SyncedProjectile> onSpawned =
            (_, projectile) => missile = projectile;
        SYSALIN.Game.SpaceObjects.Controllers.CombatUtils.ProjectileSpawned += onSpawned;
        try
        {
            Engine.RunFrames(1);
            shooter.ShootTarget(0, raiderCraft);
            Engine.RunFrames(2);
        }
        finally
        {
            SYSALIN.Game.SpaceObjects.Controllers.CombatUtils.ProjectileSpawned -= onSpawned;
        }

        Assert.IsType<SYSALIN.Space.Projectiles.GuidedProjectile>(missile);
        // The position is read right after spawning, and then ten more frames run.
        var shotFrom = missile.transform.position;
        Engine.RunFrames(10);
        // At speed 100 over ten frames the missile should have moved far beyond the 0.05 m limit,
        // which only shows that it doesn't stay still.
        Assert.True(Vector3.Distance(shotFrom, missile.transform.position) > 0.05f);
    }

    // Job 36: the director's tick has each spawner spawn what its decision tree picks for its
    // intensity: the picked unit is made, and its view kept with the spawner's entry.
    [Fact]
    public void TheDirectorsTickSpawnsTheUnitTheSpawnersTreePicks()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var prefabObject = new GameObject("SHIP-ENMY-WAVE");
        prefabObject.AddComponent<PhotonView>();
        var prefab = prefabObject.AddComponent<SpaceCraft>();
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefab));
        // The director starts with an empty list, so the spawner registered below is its only one.
        var director = new GameObject("Director").AddComponent<AIDirector>();
        director.spawners = new List<Spawner>();
        var spawnerObject = new GameObject("Spawner");
        // The spawner stays inactive while its fields are set and is enabled once they are all in
        // place.
        spawnerObject.SetActive(false);
        spawnerObject.AddComponent<PhotonView>();
        var spawner = spawnerObject.AddComponent<Spawner>();
        spawner.targetSector = new GameSessionSector();
        spawner.spawnHandle = new SYSALIN.Game.Scenarios.Actions.SpawnHandle();
        // Worked through: the tree's root compares intensity with 5. Both this target of 3 and the
        // table's default of 2 are at most 5, so the tick takes LessOrEqualNode, the branch that
        // names SHIP-ENMY-WAVE.
        spawner.targetIntensity = 3;
        spawner.Identifier = new ScriptableObjectRef();
        var root = new SpawnerDecisionTargetIntensity
        {
            TargetIntensity = 5,
            LessOrEqualNode = new SpawnerDecisionResolveUnitEntry { UnitEntry = new NodeUnitEntry { ObjectRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-WAVE") } } },
            AboveNode = new SpawnerDecisionResolveUnitEntry { UnitEntry = new NodeUnitEntry { ObjectRef = new CloneStarObjectRef() } },
        };
        // The tree goes into priorityUnitTrees as the spawner's one tree.
        spawner.priorityUnitTrees = new List<SpawnerProfileTree> { new SpawnerProfileTree { RootNode = root } };
        spawnerObject.SetActive(true);
        director.RegisterSpawner(spawner);
        var intensities = ScriptableObject.CreateInstance<IntensityTable>();
        intensities.DefaultIntensity = 2;
        // IntensityTable.Current is static, so it is set only around the tick and cleared in
        // finally.
        IntensityTable.Current = intensities;
        try
        {
            // One tick is called directly, without running engine frames.
            director.DirectorTick();
        }
        finally
        {
            IntensityTable.Current = null;
        }

        var spawned = Object.FindObjectsOfType<SpaceCraft>().Where(o => o != prefab && o.name.StartsWith("SHIP-ENMY-WAVE")).ToList();
        var unit = Assert.Single(spawned);
        // The spawn handle holds one entry, and that entry lists exactly the new unit's view ID,
        // which ties the spawned craft to the spawner.
        Assert.Equal(new[] { unit.photonView.ViewID }, Assert.Single(spawner.spawnHandle.spawnEntries).instanceIDs);
        // The spawner's current intensity comes out as the table's default of 2.
        Assert.Equal(2f, spawner.CurrentIntensity);
    }

    // Job 33: a debuffer ordered to attack closes in until its target is within the effect's
    // range, puts its mod on the target's stat, and goes on to orbit it.
    [Fact]
    public void ADebufferClosesInAndPutsItsModOnTheTarget()
    {
        Engine.Reset();
        var npcObject = new GameObject("Debuffer");
        npcObject.AddComponent<PhotonView>();
        npcObject.AddComponent<SpaceCraft>();
        var raiderCraft = Raider(new Vector3(0, 0, 400));
        var hull = new Gameplay.Utilities.ModifiableFloat(100f);
        // The raider's hull stat starts at 100, and the debuff's mod is added to this stat.
        raiderCraft.Stats.RegisterStat((int)Gameplay.StatType.HullPoints, ref hull);
        // Worked through: the mod is −40 on HullPoints, so 100 becomes 60 once it is applied. The
        // effect reaches 150 m and the raider starts 400 m away, so the NPC must close at least
        // 250 m first.
        var debuff = new BehDebuffApplier
        {
            orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() },
            ChanneledEffectRange = 150f,
            OrbitingTime = 30f,
            ChanneledEffectMods = new List<StatMod> { new StatMod { Mod = new Gameplay.Utilities.FloatModifier { Amount = -40f }, Type = (int)Gameplay.StatType.HullPoints } },
        };
        var ai = npcObject.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, debuff);
        ai.InsertBehaviour(1, new BehIdle());
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 60f, Acceleration = 60f, MaxAngularVelocity = 180f };
        Engine.RunFrames(1);

        // Taking the command puts the behaviour at Engaging at once, before any frame runs.
        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        Assert.Equal(BehDebuffApplier.EffectApplierStep.Engaging, debuff.activeStep);
        // The 900-frame cap bounds the wait for Orbiting, which the next assert then checks.
        for (int i = 0; i < 900 && debuff.activeStep != BehDebuffApplier.EffectApplierStep.Orbiting; i++)
        {
            Engine.RunFrame();
        }

        Assert.Equal(BehDebuffApplier.EffectApplierStep.Orbiting, debuff.activeStep);
        // Reaching the orbit step means the NPC got within the effect's range.
        Assert.True(Vector3.Distance(npcObject.transform.position, raiderCraft.transform.position) <= 150f);
        // The mod is on: 100 − 40 = 60.
        Assert.Equal(60f, hull.Value);
    }

    // A debuffer whose attack order is dropped while its mod is on the target takes the mod off.
    [Fact]
    public void ADebufferWhoseOrderIsDroppedTakesItsModOffTheTarget()
    {
        Engine.Reset();
        var npcObject = new GameObject("Debuffer");
        npcObject.AddComponent<PhotonView>();
        npcObject.AddComponent<SpaceCraft>();
        // At 100 m the raider is already inside the 150 m range, so five frames are enough for the
        // mod to go on.
        var raiderCraft = Raider(new Vector3(0, 0, 100));
        var hull = new Gameplay.Utilities.ModifiableFloat(100f);
        raiderCraft.Stats.RegisterStat((int)Gameplay.StatType.HullPoints, ref hull);
        var debuff = new BehDebuffApplier
        {
            orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() },
            ChanneledEffectRange = 150f,
            OrbitingTime = 30f,
            ChanneledEffectMods = new List<StatMod> { new StatMod { Mod = new Gameplay.Utilities.FloatModifier { Amount = -40f }, Type = (int)Gameplay.StatType.HullPoints } },
        };
        var ai = npcObject.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, debuff);
        ai.InsertBehaviour(1, new BehIdle());
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 60f, Acceleration = 60f, MaxAngularVelocity = 180f };
        Engine.RunFrames(1);
        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        Engine.RunFrames(5);
        Assert.Equal(60f, hull.Value);

        // Cancelling the order returns the hull to 100 at once, with no frame run in between.
        ai.CancelCurrentCommand();
        Assert.Equal(100f, hull.Value);
    }
}
