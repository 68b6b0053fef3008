using System.Collections.Generic;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 32 and 33: an orbit ends when its target is destroyed, and a
/// stat-modifying orbiter's channelled modifier reaches an ally in range and comes off again.
/// </summary>
[Collection("Engine")]
public class OrbitEndAndChannelTests
{
    // Job 32: once the orbited station is destroyed, the orbit is over and the idle default runs.
    [Fact]
    public void AnOrbiterWhoseTargetIsDestroyedGoesBackToItsDefault()
    {
        Engine.Reset();
        Random.InitState(8);
        var station = OrbitAttackerTests.Station("Station", 60f, new Vector3(0, 0, 400));
        var (_, ai, orbit) = OrbitAttackerTests.Orbiter();
        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, station, 0f, 0f)));
        Engine.RunFrames(300);
        Assert.Same(orbit, ai.CurrentBeh);

        station.DestroyObject();
        Engine.RunFrames(10);
        Assert.IsType<BehIdle>(ai.CurrentBeh);
        Assert.Null(ai.CurrentCommand);
    }

    // Job 33: while the orbiter is in orbit range, an ally near it has the channelled +25 hull
    // points; once the orbited station has left range, the ally is back to 100.
    [Fact]
    public void AStatModifyingOrbitersChannelledModComesOffTheAllyOnceTheTargetLeavesRange()
    {
        Engine.Reset();
        Random.InitState(5);
        var station = OrbitAttackerTests.Station("Station", 60f, new Vector3(0, 0, 400));
        var allyObject = new GameObject("Ally");
        allyObject.SetActive(false);
        allyObject.AddComponent<PhotonView>();
        var ally = allyObject.AddComponent<SpaceCraft>();
        ally.MaxHitPoints = new ModifiableFloat(100f);
        allyObject.AddComponent<BoxCollider>();
        allyObject.transform.position = new Vector3(0, 100, 400);
        allyObject.SetActive(true);
        var (_, ai, statOrbit) = StatOrbitTests.StatOrbiter();
        statOrbit.ChanneledEffectMods = new List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 25f, null) };
        statOrbit.ChanneledEffectRange = 300f;

        ai.Target = station;
        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, 0f, 0f)));
        for (int i = 0; i < 1800 && ally.MaxHitPoints.Value < 125f; i++)
            Engine.RunFrame();
        Assert.Equal(125f, ally.MaxHitPoints.Value);

        station.transform.position = new Vector3(0, 0, 2400);
        Engine.RunFrames(10);
        Assert.Equal(100f, ally.MaxHitPoints.Value);
    }
}
