/*
 * Builds the crew's ship with a module inside it and checks two module jobs: heat from a near-sun
 * orbit effect reaching the ship's system health, and upwards propagator initializers finding the
 * module above them without a warning. A helper spawns a local crewman through Photon's prefab
 * pool, which the heat test sets up beside the client game and both event buses. Each test resets
 * the engine first and shares the Engine collection with the other ship tests.
 */
using Gameplay.Power;
using Photon.Pun;
using SYSALIN.Game.OrbitEffect;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The crew's ship and its modules (sysalin-ship-space-game, job 40): a module aboard joins the
/// ship's module list, which the orbit hazards heat.
/// </summary>
[Collection("Engine")]
public class ShipModulesTests
{
    /// <summary>
    /// Builds an inactive crewman template with locomotion, inventory, input, a Health attribute of
    /// 100 and a local player wired to its locomotion and health, stores it in the default pool's
    /// cache under "Crewman", and spawns it through PhotonNetwork.Instantiate, which takes the
    /// cached object instead of loading a resource; the template itself never starts up.
    /// </summary>
    private static void SpawnCrewman()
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
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewman;
        PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity);
    }

    // Job 40: near the sun the crew's ship heats through the module built into it, twice on
    // arrival and again at each warning interval.
    [Fact]
    public void AShipNearTheSunHeatsThroughItsModules()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        SpawnCrewman();
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var moduleObject = new GameObject("Refinery");
        moduleObject.transform.SetParent(shipObject.transform);
        moduleObject.AddComponent<PhotonView>();
        moduleObject.AddComponent<CellModule>().PowerDrain = moduleObject.AddComponent<PowerDrain>();
        shipObject.SetActive(true);
        // Two frames let the ship take up its module before the sun appears.
        Engine.RunFrames(2);

        var sunObject = new GameObject("Sun");
        sunObject.SetActive(false);
        var sun = sunObject.AddComponent<NearSunOrbitEffect>();
        // The interval is set before activation, so the first timing already uses 1 s.
        sun.warningInterval = 1f;
        sunObject.SetActive(true);
        // Checked with no frame run: the arrival heating happens during the sun's activation.
        Assert.Equal(3f, ship.Trait<SystemHealth>().Temperature);

        Engine.RunFrames(70);
        // 70 frames are expected to cross one 1 s warning interval, raising the temperature one
        // more step, from 3 to 4.5.
        Assert.Equal(4.5f, ship.Trait<SystemHealth>().Temperature);
    }

    // An upwards propagator's module finds the module above it, nearest or outermost, so no
    // warning is raised.
    [Fact]
    public void AnUpwardsPropagatorFindsTheModuleAboveItsOwn()
    {
        Engine.Reset();
        var warnings = new System.Collections.Generic.List<string>();
        Application.LogCallback collect = (condition, trace, type) =>
        {
            if (type == LogType.Warning) warnings.Add(condition);
        };
        // Only warnings are collected; the handler is removed in finally so later logs never reach
        // this list.
        Application.logMessageReceived += collect;
        try
        {
            var room = new GameObject("Room");
            // Room first, then Conduit and Relay, each built inactive with a view, a CellModule
            // and its drain, then activated.
            foreach (var go in new[] { room, new GameObject("Conduit"), new GameObject("Relay") })
            {
                go.SetActive(false);
                go.AddComponent<PhotonView>();
                go.AddComponent<CellModule>().PowerDrain = go.AddComponent<PowerDrain>();
                if (go != room)
                {
                    go.transform.SetParent(room.transform);
                    // Conduit seeks the nearest parent module and Relay the outermost; with Room
                    // as their only ancestor both should land on Room's module.
                    go.AddComponent<UpwardsPropagatorToPropagatorInitializer>().seekNearestParent = go.name == "Conduit";
                }
                go.SetActive(true);
            }
            Engine.RunFrames(1);
        }
        finally
        {
            Application.logMessageReceived -= collect;
        }
        // Matches on the start of the message only.
        Assert.DoesNotContain(warnings, w => w.StartsWith("Upwards propagator"));
    }
}
