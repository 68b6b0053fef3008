using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Ship, space and game jobs 21-40 (sysalin-ship-space-game) left by the wave 3 tests: the
/// swarm's flight after its first think (25).
/// </summary>
[Collection("Engine")]
public class ShipWave4Tests
{
    // Job 25: a swarm keeps flying its drones after it has thought (its think empties the
    // formation list).
    [Fact]
    public void ASwarmFliesItsDronesAfterItsFirstThink()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var droneObject = new GameObject("SWARM-DRONE-4");
        droneObject.transform.SetParent(prefabs.transform);
        droneObject.AddComponent<PhotonView>();
        var drone = droneObject.AddComponent<EvaShooter>();
        drone._rigidbody = droneObject.AddComponent<Rigidbody>();
        drone._evaShootingController = droneObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.EVAShootingController>();
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>().TryRegisterAsset(drone));

        var swarmObject = new GameObject("Swarm");
        swarmObject.SetActive(false);
        swarmObject.AddComponent<PhotonView>().ViewID = 14001;
        swarmObject.AddComponent<Rigidbody>();
        var swarm = swarmObject.AddComponent<Swarm>();
        swarmObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var controller = swarmObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.SwarmController>();
        controller.InitialDroneCount = 2;
        controller.droneSpeed = 50f;
        controller.droneRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("SWARM-DRONE-4") };
        swarmObject.SetActive(true);
        Engine.RunFrames(3);
        Assert.Equal(2, swarm.Drones.Count);

        foreach (var flying in swarm.Drones)
        {
            flying.Velocity = Vector3.zero;
        }
        controller.FixedUpdate();
        foreach (var flying in swarm.Drones)
        {
            Assert.Equal(50f * Time.fixedDeltaTime, flying.Velocity.magnitude, 3);
        }
    }
}
