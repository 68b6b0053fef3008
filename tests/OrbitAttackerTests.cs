using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 31 and 32: an orbit attacker circles its target while it fires, and an
/// orbit command flies round the target at its orbitRadius, a new target on an orbit of its own.
/// </summary>
[Collection("Engine")]
public class OrbitAttackerTests
{
    internal static OrbitObject Station(string name, float orbitRadius, Vector3 position)
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        var station = go.AddComponent<OrbitObject>();
        station.Radius = orbitRadius;
        station.transform.position = position;
        return station;
    }

    /// <summary>
    /// An NPC with an orbit behaviour before its idle default, started.
    /// </summary>
    internal static (GameObject Npc, NpcAI Ai, BehOrbitAroundTarget Orbit) Orbiter()
    {
        var npc = new GameObject("Orbiter");
        npc.SetActive(false);
        npc.AddComponent<PhotonView>();
        npc.AddComponent<SpaceCraft>();
        var orbit = new BehOrbitAroundTarget { orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() }, scanAction = new ActScanForTargets() };
        var ai = npc.AddComponent<NpcAI>();
        ai.behaviours = new List<BaseBehaviour> { orbit, new BehIdle() };
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        npc.SetActive(true);
        Engine.RunFrames(1);
        return (npc, ai, orbit);
    }

    /// <summary>
    /// Runs the frames and returns the nearest and farthest the NPC was from the target, and the
    /// degrees it went round it.
    /// </summary>
    private static (float Nearest, float Farthest, float Degrees) Fly(GameObject npc, OrbitObject target, int frames)
    {
        float nearest = float.MaxValue, farthest = 0f, degrees = 0f;
        Vector3 last = npc.transform.position - target.transform.position;
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
            Vector3 now = npc.transform.position - target.transform.position;
            nearest = Mathf.Min(nearest, now.magnitude);
            farthest = Mathf.Max(farthest, now.magnitude);
            degrees += Vector3.Angle(last, now);
            last = now;
        }
        return (nearest, farthest, degrees);
    }

    // Job 31: the attack order goes to the orbit attacker (the idle default listed after it is
    // bound too); it flies out to the target's orbit, goes round it and fires its weapon; an
    // auto-shooting weapon fires at the target its craft finds.
    [Fact]
    public void AnAttackOrderToAnOrbitAttackerCirclesItsTargetWhileFiring()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        Random.InitState(3);
        var target = Station("Raider", 100f, new Vector3(0, 0, 400));
        var npc = new GameObject("OrbitAttacker");
        npc.SetActive(false);
        npc.AddComponent<PhotonView>();
        var craft = npc.AddComponent<SpaceCraft>();
        npc.AddComponent<Rigidbody>().useGravity = false;
        npc.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var weapon = NpcLeftoverTests.BoltWeapon(craft.transform);
        var shooter = npc.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        shooter.Weapons.Add(weapon);
        var shots = 0;
        weapon.OnWeaponProjectileSpawned += _ => shots++;
        // A second weapon shoots by itself (its inspector values), at what the craft's targeting
        // finds round it: the raider, whose collider the search meets, not the craft's own.
        npc.AddComponent<SphereCollider>().radius = 5f;
        var autoWeapon = NpcLeftoverTests.BoltWeapon(craft.transform);
        autoWeapon.AutoShoot = true;
        autoWeapon.ProjectileConfig.SpawnRelativeToTarget = true;
        autoWeapon.ProjectileConfig.ArcAngleSize = 180f;
        autoWeapon.parentSpaceCraft = craft;
        shooter.Weapons.Add(autoWeapon);
        var autoShots = 0;
        autoWeapon.OnWeaponProjectileSpawned += _ => autoShots++;
        target.gameObject.AddComponent<SphereCollider>().radius = 5f;
        var orbitAttack = new BehOrbitAttackTarget();
        var idle = new BehIdle();
        var ai = npc.AddComponent<NpcAI>();
        ai.behaviours = new List<BaseBehaviour> { orbitAttack, idle };
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        npc.SetActive(true);
        Engine.RunFrames(1);
        Assert.Same(idle, ai.CurrentBeh);

        Assert.True(ai.ExecuteCommand(new CommandAttack(target)));
        Fly(npc, target, 900);
        var round = Fly(npc, target, 1200);

        Assert.Same(orbitAttack, ai.CurrentBeh);
        Assert.InRange(round.Nearest, 70f, 130f);
        Assert.InRange(round.Farthest, 70f, 130f);
        Assert.True(round.Degrees > 360f);
        Assert.True(shots > 10);
        Assert.True(autoShots > 10);

        // With the raider gone nothing is left round it: it doesn't fire at its own craft.
        Object.Destroy(target.gameObject);
        Engine.RunFrames(1);
        var autoShotsThen = autoShots;
        Engine.RunFrames(300);
        Assert.Equal(autoShotsThen, autoShots);
    }

    // Job 32: ordered to orbit a station, the NPC goes round it near the station's orbitRadius;
    // ordered on to a second station with another orbitRadius, it orbits that one at its own.
    [Fact]
    public void AnOrbitCommandKeepsTheNpcNearTheTargetsOrbitRadiusAndANewTargetGetsItsOwnOrbit()
    {
        Engine.Reset();
        Random.InitState(8);
        var first = Station("Station", 200f, new Vector3(0, 0, 400));
        var second = Station("Outpost", 100f, new Vector3(600, 0, 400));
        var (npc, ai, orbit) = Orbiter();

        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, first, 0f, 0f)));
        Fly(npc, first, 1200);
        var round = Fly(npc, first, 1800);
        Assert.InRange(round.Nearest, 170f, 230f);
        Assert.InRange(round.Farthest, 170f, 230f);
        Assert.True(round.Degrees > 300f);

        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, second, 0f, 0f)));
        Fly(npc, second, 1200);
        round = Fly(npc, second, 1200);
        Assert.Same(orbit, ai.CurrentBeh);
        Assert.InRange(round.Nearest, 80f, 120f);
        Assert.InRange(round.Farthest, 80f, 120f);
        Assert.True(round.Degrees > 360f);
    }
}
