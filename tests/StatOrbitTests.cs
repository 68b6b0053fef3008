using System.Collections.Generic;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay job 33: an NPC that modifies its stats while orbiting has the modifier on
/// while it is within orbit range of its target, and off again once the target has left range.
/// </summary>
[Collection("Engine")]
public class StatOrbitTests
{
    /// <summary>
    /// An NPC craft of 100 hull points whose stat-modifying orbit (+25 hull points) comes before
    /// its idle default, started.
    /// </summary>
    internal static (SpaceCraft Craft, NpcAI Ai, BehStatModifyWhileOrbiting StatOrbit) StatOrbiter()
    {
        var npc = new GameObject("Orbiter");
        npc.SetActive(false);
        npc.AddComponent<PhotonView>();
        var craft = npc.AddComponent<SpaceCraft>();
        craft.MaxHitPoints = new ModifiableFloat(100f);
        var statOrbit = new BehStatModifyWhileOrbiting
        {
            orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() },
            statModAction = new ActApplyStatMod { EffectMods = new List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 25f, null) } },
        };
        var ai = npc.AddComponent<NpcAI>();
        ai.behaviours = new List<BaseBehaviour> { statOrbit, new BehIdle() };
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        npc.SetActive(true);
        Engine.RunFrames(1);
        return (craft, ai, statOrbit);
    }

    [Fact]
    public void AStatModifyingOrbitersModifierIsOnInRangeAndOffOutOfRange()
    {
        Engine.Reset();
        Random.InitState(5);
        var target = OrbitAttackerTests.Station("Station", 60f, new Vector3(0, 0, 400));
        var (craft, ai, statOrbit) = StatOrbiter();

        ai.Target = target;
        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, 0f, 0f)));
        for (int i = 0; i < 1800 && craft.MaxHitPoints.Value < 125f; i++)
            Engine.RunFrame();
        Assert.Same(statOrbit, ai.CurrentBeh);
        Assert.Equal(125f, craft.MaxHitPoints.Value);

        target.transform.position = new Vector3(0, 0, 2400);
        Engine.RunFrames(10);
        Assert.Equal(100f, craft.MaxHitPoints.Value);
    }
}
