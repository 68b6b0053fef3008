using Photon.Pun;
using SYSALIN.Input;
using UnityEngine.InputSystem;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The interceptor's targets, the NPC interceptor's turn-around and the gunner's keys.
/// </summary>
[Collection("Engine")]
public class InterceptorGunnerKeysTests
{
    // Ship job 38: an interceptor on its way picks the local player's ship as its best target
    // once the player is aboard, leaves Patrol to investigate it, then turns aggressive; the same
    // in a system whose star has no guard.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnInterceptorWithAnEnemyShipInRangeInvestigatesThenTurnsAggressive(bool starHasGuard)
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
        star.AddComponent<StarLogic>().SystemHandler = new StarSystemHandler { StarGuard = starHasGuard ? guard.AddComponent<OrbitObject>() : null };
        var shipObject = new GameObject("PlayerShip");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SpaceCraft>();
        ship.AlignmentGroup = SYSALIN.Game.SpaceObjects.AlignmentGroup.PlayerShips;
        ship.SetSector(sector, new Vector3(600, 0, 0));
        var crewman = ShipJobGapsTests.SpawnCrewman();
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

    // Ship job 38, aggressive: the interceptor flies off from its target to a point
    // escapeDistance away from the target, then back to a point escapeDistance around it.
    [Fact]
    public void AnAggressiveInterceptorsWaypointsLieAroundItsTarget()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var targetObject = new GameObject("PlayerShip");
        targetObject.AddComponent<PhotonView>();
        var target = targetObject.AddComponent<SpaceCraft>();
        target.transform.position = new Vector3(5000, 0, 0);
        var interceptorObject = new GameObject("Interceptor");
        interceptorObject.AddComponent<PhotonView>();
        interceptorObject.AddComponent<SpaceCraft>();
        interceptorObject.AddComponent<Rigidbody>();
        var mover = interceptorObject.AddComponent<NpcShipMover>();
        interceptorObject.transform.position = new Vector3(4800, 0, 0);
        var logic = new AggressiveStateLogic(mover, new TargetSelector { _target = target }, 500f, 20f, 40f, 50f);
        logic.SetupFsm();

        logic._aggressiveFsm.RequestStateChange(logic.goAwayFromShipState);
        Vector3 away = mover.CurrentCommand.targetPosition;
        Assert.InRange(Vector3.Distance(away, target.transform.position), 499f, 501f);
        Assert.True(away.x < 4800f);

        logic._aggressiveFsm.RequestStateChange(logic.goTowardsShipState);
        Assert.InRange(Vector3.Distance(mover.CurrentCommand.targetPosition, target.transform.position), 499f, 501f);
    }

    // Gameplay jobs 2-4: the gunner seated in the turret chair turns the turret at its rotation
    // speed while the horizontal key is held, half as fast once alternate fire zooms its scope to
    // half the view, and fires it with the fire key of the in-space map; a press before taking
    // the seat fires nothing, and leaving the seat with fire held lets go of the trigger and
    // frees the seat.
    [Fact]
    public void AKeyPressWhileSeatedFiresTheTurret()
    {
        Engine.Reset();
        var controls = new InputActionMap("InSpaceControls");
        var references = InputActionReferenceCache.GetReference<InSpaceControlsInputActionMap>();
        var fire = controls.AddAction("Fire", InputActionType.Button);
        references.Fire = InputActionReference.Create(fire);
        var zoom = controls.AddAction("AlternateFire", InputActionType.Button);
        references.AlternateFire = InputActionReference.Create(zoom);
        var yaw = controls.AddAction("Horizontal", InputActionType.Value);
        references.Horizontal = InputActionReference.Create(yaw);
        controls.Enable();
        var turret = GameplayEarlyJobsTests.MakeTurret();
        int shots = 0;
        turret.barrelList[0].OnFire.AddListener(() => shots++);
        var seat = new GameObject("TurretSeat");
        seat.transform.SetParent(turret.transform);
        seat.AddComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TurretChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Gameplay.Carryables.Carrier>();
        chair.Clicker = seat.AddComponent<HoldClickerInteractable>();
        chair.Module = turret;
        turret.Chair = chair;
        var gunner = ShipJobGapsTests.SpawnCrewman().Locomotion.AddAbility<TurretAbility>();
        gunner.StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual;
        Engine.RunFrames(1);

        fire.Press();
        Engine.RunFrames(30);
        fire.Release();
        Assert.Equal(0, shots);

        turret.TopElementsCollection.Scope.ZoomInModifier = new Gameplay.Utilities.ModifiableFloat(0.5f);
        chair.TrySitInChair();
        yaw.Press();
        Engine.RunFrames(60);
        var unzoomed = turret.pivotRoot.QuatToPerspectiveRot(turret.pivotRoot.localRotation).y;
        Assert.Equal(turret.RotationSpeed.Value, unzoomed, 1);
        zoom.Press();
        Engine.RunFrames(60);
        yaw.Release();
        Engine.RunFrames(10);
        Assert.True(turret.TopElementsCollection.Scope.IsZoomed);
        Assert.Equal(unzoomed / 2, turret.pivotRoot.QuatToPerspectiveRot(turret.pivotRoot.localRotation).y - unzoomed, 1);
        fire.Press();
        Engine.RunFrames(120);
        Assert.Equal(2, shots);
        gunner.LeaveChair(default);
        Assert.False(turret.IsShooting);
        Assert.Null(chair.photonView.Owner);
    }
}
