using Gameplay.Atmosphere;
using Gameplay.Power;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 20 of the ship and space part (sysalin-ship-space-game) that earlier tests left
/// open, each from its entry.
/// </summary>
[Collection("Engine")]
public class ShipJobsWave3Tests
{
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The ship's power system with one reactor, feeding the drain given, switched on.
    /// </summary>
    static void PowerOn(PowerDrain drain)
    {
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        drain.ConnectToPowerSystem(propagator);
        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
    }

    static Room MakeRoom(GameObject ship, string name, Vector3 centre)
    {
        var room = Child(ship, name).AddComponent<Room>();
        room.transform.position = centre;
        room._bounds = new Bounds(centre, new Vector3(10, 10, 10));
        room._size = new Vector3(10, 10, 10);
        room._colliderType = ColliderType.Sphere;
        return room;
    }

    // Job 12: a powered life support in full-auto mode draws oxygen and air from the ship's
    // atmosphere into its own room and the room a portal joins to it, not into a room apart.
    [Fact]
    public void LifeSupportFeedsItsJoinedRoomsFromTheShipsAtmosphere()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var ship = new GameObject("Ship");
        ship.SetActive(false);
        var rooms = ship.AddComponent<RoomCollection>();
        var atmosphere = ship.AddComponent<Atmosphere>();
        atmosphere.RoomAtmospheres = new DictionarySerializable<Room, AtmosphereValues>();
        var engineRoom = MakeRoom(ship, "EngineRoom", new Vector3(-5, 0, 0));
        var bridge = MakeRoom(ship, "Bridge", new Vector3(5, 0, 0));
        var hold = MakeRoom(ship, "Hold", new Vector3(50, 0, 0));
        var tank = MakeRoom(ship, "Tank", new Vector3(-50, 0, 0));
        var portal = Child(ship, "Door").AddComponent<RoomPortal>();
        portal.Opening = 1f;
        portal.OpeningRadius = 1f;
        var moduleObject = Child(ship, "LifeSupport");
        moduleObject.transform.position = new Vector3(-5, 0, 0);
        moduleObject.AddComponent<PhotonView>();
        var lifeSupport = moduleObject.AddComponent<LifeSupportModule>();
        lifeSupport.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        lifeSupport.DefectSystem = moduleObject.AddComponent<Gameplay.Defects.DefectSystem>();
        lifeSupport.TemperatureSwitch = new ChangeResponsiveByte { currentValue = (byte)LifeSupportModule.SwitchMode.FullAuto, MaxValue = 4 };
        lifeSupport.RadiationScrubberSwitch = new ChangeResponsiveBool();
        ship.SetActive(true);
        rooms.ReConnectPortal(portal);
        atmosphere.SetAtmosphereValues(tank, new AtmosphereValues { Pressure = 101325f, Oxygen = 1f, Temperature = 20f });
        foreach (var room in new[] { engineRoom, bridge, hold })
        {
            room.AtmosphereValues = new AtmosphereValues { Pressure = 50000f, Oxygen = 0.5f, Temperature = 20f };
        }
        Engine.RunFrames(10);
        Assert.Equal(0.5f, engineRoom._oxygenLevel);

        PowerOn(lifeSupport.PowerDrain);
        Engine.RunFrames(30);

        Assert.True(engineRoom._oxygenLevel > 0.5f);
        Assert.True(bridge._oxygenLevel > 0.5f);
        Assert.True(bridge._pressureLevel > 50000f);
        Assert.Equal(0.5f, hold._oxygenLevel);
        Assert.True(atmosphere.GetAtmosphereValues(tank).Oxygen < 1f);
    }
}
