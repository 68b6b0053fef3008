using Photon.Pun;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 51: the interceptor's targets, the NPC interceptor's turn-around and the gunner's keys.
/// </summary>
[Collection("Engine")]
public class NpcIssue51Tests
{
    /// <summary>
    /// The local player's character in the game scene, spawned over the network.
    /// </summary>
    static SYSALIN.Game.Player.LocalPlayer SpawnCrewman()
    {
        new GameObject("GameplayManager").AddComponent<SYSALIN.Game.GameplayManager>();
        var crewObject = new GameObject("Crewman");
        crewObject.SetActive(false);
        crewObject.AddComponent<PhotonView>();
        var locomotion = crewObject.AddComponent<CustomCharacterLocomotion>();
        crewObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewObject.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewObject.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewObject.transform);
        crewObject.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewObject.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var prefab = crewObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        prefab.Locomotion = locomotion;
        prefab.characterHealth = health;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewObject;
        return PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity).GetComponent<SYSALIN.Game.Player.LocalPlayer>();
    }

    // Ship job 38: an interceptor on its way picks the local player's ship as its best target
    // once the player is aboard, leaves Patrol to investigate it, then turns aggressive.
    [Fact]
    public void AnInterceptorWithAnEnemyShipInRangeInvestigatesThenTurnsAggressive()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("NumberUtil").AddComponent<NumberUtil>();
        var sector = new GameSessionSector("Home", 0);
        var star = new GameObject("Star");
        star.AddComponent<PhotonView>();
        sector.mainObject = star.AddComponent<OrbitObject>();
        var guard = new GameObject("StarGuard");
        guard.AddComponent<PhotonView>();
        star.AddComponent<StarLogic>().SystemHandler = new StarSystemHandler { StarGuard = guard.AddComponent<OrbitObject>() };
        var shipObject = new GameObject("PlayerShip");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SpaceCraft>();
        ship.AlignmentGroup = SYSALIN.Game.SpaceObjects.AlignmentGroup.PlayerShips;
        ship.SetSector(sector, new Vector3(600, 0, 0));
        var crewman = SpawnCrewman();
        var interceptorObject = new GameObject("Interceptor");
        interceptorObject.SetActive(false);
        interceptorObject.AddComponent<PhotonView>();
        var craft = interceptorObject.AddComponent<SpaceCraft>();
        craft.AlignmentGroup = SYSALIN.Game.SpaceObjects.AlignmentGroup.Enemies;
        craft.SetSector(sector, new Vector3(100, 0, 0));
        interceptorObject.AddComponent<Rigidbody>();
        interceptorObject.AddComponent<NpcShipMover>().speed = 20f;
        var interceptor = interceptorObject.AddComponent<InterceptorController>();
        var states = new System.Collections.Generic.List<InterceptorController.State>();
        interceptor.stateChanged += states.Add;
        interceptorObject.SetActive(true);
        interceptor.ShipMover.SetCommand(MovementMode.MoveTowards, new Vector3(100, 0, 300));
        var errors = new System.Collections.Generic.List<System.Exception>();
        Engine.ExceptionReported += errors.Add;

        Engine.RunFrames(150);
        Assert.Equal(new[] { InterceptorController.State.Patrol }, states);

        crewman.transform.SetParent(shipObject.transform);
        Engine.RunFrames(150);
        Engine.ExceptionReported -= errors.Add;

        Assert.Empty(errors);
        Assert.Same(ship, interceptor._targetSelector.LastTarget);
        Assert.Equal(new[] { InterceptorController.State.Patrol, InterceptorController.State.Investigate, InterceptorController.State.Aggressive }, states);
    }
}
