/*
 * Two engine tests. The first builds a station with a 60 m orbit radius and an NPC whose AI lists
 * idle before orbit, gives it an orbit command, lets 900 frames pass unmeasured for the approach,
 * then samples its distance to the station every frame for 900 more and checks the orbit behaviour
 * is still current and that each sample stays within 15 m of the radius. The second turns on a
 * stealth effect that has a random reveal hint and checks that its renderer still ends fully
 * dissolved.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using VFX.Stealth;
using Xunit;

/// <summary>
/// Gameplay job 32: an NPC ordered to orbit an object flies around it, within 15 m of
/// its orbitRadius.
/// </summary>
[Collection("Engine")]
public class OrbitTests
{
    [Fact]
    public void AnNpcOrderedToOrbitFliesAroundItsTarget()
    {
        Engine.Reset();
        // Seeding UnityEngine.Random makes any random choice made during the flight repeat from
        // run to run.
        Random.InitState(5);
        var station = new GameObject("Station");
        station.AddComponent<PhotonView>();
        var target = station.AddComponent<OrbitObject>();
        target.Radius = 60f;
        target.transform.position = new Vector3(0, 0, 400);
        var npc = new GameObject("Orbiter");
        // The NPC stays inactive while it is assembled, so its components wake only after the
        // behaviours and the movement controller are set.
        npc.SetActive(false);
        npc.AddComponent<PhotonView>();
        npc.AddComponent<SpaceCraft>();
        var orbit = new BehOrbitAroundTarget { orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() }, scanAction = new ActScanForTargets() };
        var ai = npc.AddComponent<NpcAI>();
        // Idle comes first here, yet the check below still finds the orbit behaviour current, so
        // the command chooses orbit whatever the list order.
        ai.behaviours = new List<BaseBehaviour> { new BehIdle(), orbit };
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        npc.SetActive(true);
        Engine.RunFrames(1);

        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, target, 0f, 0f)));
        // The NPC starts at the origin, 400 m from the station, so these frames cover the flight
        // out and are not sampled.
        Engine.RunFrames(900);
        float closest = float.MaxValue, farthest = 0f;
        for (int i = 0; i < 900; i++)
        {
            Engine.RunFrame();
            closest = Mathf.Min(closest, Vector3.Distance(npc.transform.position, target.transform.position));
            farthest = Mathf.Max(farthest, Vector3.Distance(npc.transform.position, target.transform.position));
        }
        Assert.Same(orbit, ai.CurrentBeh);
        // 45 to 75 is the 60 m radius plus or minus 15.
        Assert.InRange(closest, 45f, 75f);
        Assert.InRange(farthest, 45f, 75f);
    }

    [Fact]
    public void AStealthEffectWithRandomRevealStillDissolvesIntoStealth()
    {
        Engine.Reset();
        var ship = new GameObject("Stealthed");
        var effect = ship.AddComponent<OrbitObjectStealthEffect>();
        effect.useStealthRandomRevealHint = true;
        effect.stealthRechargeSpeed = 2f;
        effect.ConsideredVisibleAmount = 0.5;
        // An identity curve, so a full stealth amount of 1 should come out as a dissolve threshold
        // of exactly 1.
        effect.dissolveCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        var hull = new GameObject("Hull");
        hull.AddComponent<MeshRenderer>();
        effect.StealthRenderers = new List<StealthEffectRenderer> { hull.AddComponent<StealthEffectRenderer>() };
        Engine.RunFrames(1);
        // No stealth update has run yet, so the effect must not count as active.
        Assert.False(effect.IsTrulyActive);

        effect.UpdateStealthEffect(1f);
        Engine.RunFrames(90);
        var block = new MaterialPropertyBlock();
        hull.GetComponent<MeshRenderer>().GetPropertyBlock(block);
        // After 90 frames the random reveal must not have held the threshold below 1.
        Assert.Equal(1f, block.GetFloat("_dissolveThreshold"));
        Assert.True(effect.IsTrulyActive);
    }
}
