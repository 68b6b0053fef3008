using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Game.OrbitEffect;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Ship, space and game jobs 21-40 (sysalin-ship-space-game) that the earlier late tests left:
/// combat objectives (30), the swarm's joins (25), tracking (39) and the radiation pulse (40).
/// </summary>
[Collection("Engine")]
public class ShipJobsWave3LateTests
{
    private static SYSALIN.Game.Player.LocalPlayer MakeCrewman()
    {
        var crewman = new GameObject("Crewman");
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>();
        var locomotion = crewman.AddComponent<CustomCharacterLocomotion>();
        crewman.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewman.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewman.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewman.transform);
        crewman.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewman.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = crewman.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        player.characterHealth = health;
        return player;
    }

    /// <summary>
    /// A session with its client game, the local crewman and the crew's ship.
    /// </summary>
    private static PlayerControlledShip StartSessionWithShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = MakeCrewman().gameObject;
        PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity);
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        Engine.RunFrames(2);
        return ship;
    }

    // Job 40: a radiation pulse irradiates the crew's ship: after its pause the irradiation
    // builds up to full, holds while damaging, falls back to none and pauses again.
    [Fact]
    public void ARadiationPulseBuildsTheShipsIrradiationUpHoldsItAndLetsItFall()
    {
        var ship = StartSessionWithShip();
        var hazardObject = new GameObject("Radiation");
        hazardObject.SetActive(false);
        var pulse = hazardObject.AddComponent<RadiationPulseOrbitEffect>();
        pulse.effectType = OrbitEffectFlag.RadiationPulse;
        pulse.pulsePause = 1f;
        pulse.pulseBuildup = 2f;
        pulse.pulseDuration = 2f;
        pulse.pulseBuilddown = 2f;
        hazardObject.SetActive(true);
        var irradiation = ship.shipstatusPub.Irradiation;
        Assert.True(ship.GetComponent<OrbitEffectHandler>().effectType.HasFlag(OrbitEffectFlag.RadiationPulse));

        Engine.RunFrames(60 + 60);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Buildup, pulse._state);
        Assert.InRange(irradiation.Value, 0.4, 0.6);
        Engine.RunFrames(66);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Damaging, pulse._state);
        Assert.InRange(irradiation.Value, 0.99, 1.0);
        Engine.RunFrames(180);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Builddown, pulse._state);
        Assert.InRange(irradiation.Value, 0.4, 0.6);
        Engine.RunFrames(66);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Pause, pulse._state);
        Assert.InRange(irradiation.Value, 0.0, 0.01);
        Assert.Equal(irradiation.Value, ship.shipstatusSub.Irradiation.Value);
    }
}
