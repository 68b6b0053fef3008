using Gameplay.Carryables;
using Photon.Pun;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Game.SpaceObjects.Controllers.Scout;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Tracking;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// Ship job 39 (a scout spots the player ship, places a tracker, calls reinforcements and flies
/// away) and ship job 5's socket payload consumer (an inserted power cell burns, cools down and
/// is released).
/// </summary>
[Collection("Engine")]
public class ScoutPayloadTests
{
    /// <summary>
    /// The scout flies from patrol point to patrol point while the player ship is out of its
    /// signature; once the ship flies into its cone it is fully seen, the scout calls in a tracker
    /// beacon that attaches to the ship, turns toward the ship, flies away from it, and after its
    /// fly-away time drops the beacon and goes back to patrolling.
    /// </summary>
    [Fact]
    public void AScoutSpotsThePlayerShipPlacesATrackerFliesAwayAndPatrolsAgain()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The patrol points are random; the seed makes the run repeatable.
        Random.InitState(49);
        new GameObject("NumberUtil").AddComponent<NumberUtil>();
        var shipObject = new GameObject("PlayerShip");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.SignatureRadius = 1000f;
        ship.Velocity = new Vector3(0f, 0f, 50f);
        shipObject.AddComponent<PlayerShip>();
        var tracking = shipObject.AddComponent<TrackingComponent>();
        shipObject.transform.position = new Vector3(0f, 0f, -1500f);
        shipObject.SetActive(true);
        var beacon = new GameObject("Tracker");
        beacon.SetActive(false);
        beacon.AddComponent<PhotonView>();
        beacon.AddComponent<CarryableObject>();
        beacon.AddComponent<TrackingModule>();
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[SYSALIN.Game.SpaceObjects.Controllers.Scout.Resources.TrackerPath] = beacon;
        var scoutObject = new GameObject("Scout");
        scoutObject.SetActive(false);
        scoutObject.AddComponent<PhotonView>();
        scoutObject.AddComponent<Rigidbody>().useGravity = false;
        scoutObject.AddComponent<SpaceCraft>().SignatureRadius = 1000f;
        scoutObject.AddComponent<NpcSteerer>();
        var mover = scoutObject.AddComponent<NpcShipMover>();
        mover.speed = 20f;
        mover.ySpeed = 180f;
        mover.waypointReachedDistance = 0.5f;
        var scout = scoutObject.AddComponent<ScoutController>();
        scout.minVisualAngle = 0.2f;
        scout.maxVisualAngle = 0.8f;
        scout.detectionSpeed = 2f;
        scout.timeToSpawnTracker = 1f;
        scout.flyAwayTimeAfterTrackerPlaced = 1f;
        scout.waypointCompletionDistance = 3f;
        scoutObject.SetActive(true);

        // Each patrol point lies one physics step ahead at the player ship's speed (3.6 units), so
        // only flying brings the scout within its completion distance.
        Engine.RunFrames(30);
        var patrol = scout.fsm.CurrentState;
        Assert.True(Assert.IsType<FollowWaypointsStateLogic>(patrol.node.State).waypointIndex > 2);
        Assert.False(scout.IsPlayerFullySeen);
        Assert.InRange(scout.Waypoints.Length, ScoutController.MIN_RANDOM_WAYPOINTS, ScoutController.MAX_RANDOM_WAYPOINTS);

        shipObject.transform.position = scoutObject.transform.position + scoutObject.transform.forward * 300f;
        for (int i = 0; i < 60 && !scout.IsPlayerFullySeen; i++)
            Engine.RunFrame();
        Assert.True(scout.IsPlayerFullySeen);
        Assert.NotSame(patrol, scout.fsm.CurrentState);

        for (int i = 0; i < 600 && !scout.callReinforcementsLogic.TrackerPlaced; i++)
            Engine.RunFrame();
        Assert.True(scout.callReinforcementsLogic.TrackerPlaced);
        var placed = Assert.Single(tracking.Trackers);
        Assert.Same(tracking.transform, placed.transform.parent);
        Assert.Same(tracking, scout.PlayerTrackingComponent);
        shipObject.transform.position = scoutObject.transform.position + scoutObject.transform.right * 300f;
        Engine.RunFrames(3);
        Assert.InRange(Vector3.Angle(scoutObject.transform.forward, shipObject.transform.position - scoutObject.transform.position), 0f, 85f);

        for (int i = 0; i < 600 && scout.fsm.CurrentState != scout.flyAwayLogic.stateNode; i++)
            Engine.RunFrame();
        Assert.Same(scout.flyAwayLogic.stateNode, scout.fsm.CurrentState);
        var away = (scoutObject.transform.position - shipObject.transform.position).normalized;
        Engine.RunFrames(5);
        Assert.True(Vector3.Dot(away, scout.flyAwayLogic.directionOppositeToPlayer) > 0.99f);
        var flyAwayPoint = scout.ShipMover.CurrentCommand.targetPosition;
        Assert.True(Vector3.Dot(away, flyAwayPoint - scoutObject.transform.position) > FlyAwayStateLogic.SafetyDistance - 10f);

        for (int i = 0; i < 600 && scout.fsm.CurrentState == scout.flyAwayLogic.stateNode; i++)
            Engine.RunFrame();
        Assert.Empty(tracking.Trackers);
        Assert.False(scout.callReinforcementsLogic.TrackerPlaced);
        Assert.IsType<FollowWaypointsStateLogic>(scout.fsm.CurrentState.node.State);
    }

    /// <summary>
    /// A scout that patrols for a long while with the player ship out of its cone still spots the
    /// ship once it flies in front of it: the cone's angle shrinks only down to zero.
    /// </summary>
    [Fact]
    public void AScoutThatLongMissedThePlayerShipStillSpotsItInFront()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        Random.InitState(49);
        new GameObject("NumberUtil").AddComponent<NumberUtil>();
        var shipObject = new GameObject("PlayerShip");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        shipObject.AddComponent<PlayerControlledShip>().SignatureRadius = 1000f;
        shipObject.AddComponent<PlayerShip>();
        shipObject.AddComponent<TrackingComponent>();
        shipObject.SetActive(true);
        var scoutObject = new GameObject("Scout");
        scoutObject.SetActive(false);
        scoutObject.AddComponent<PhotonView>();
        scoutObject.AddComponent<Rigidbody>().useGravity = false;
        scoutObject.AddComponent<SpaceCraft>().SignatureRadius = 1000f;
        var mover = scoutObject.AddComponent<NpcShipMover>();
        mover.speed = 20f;
        mover.ySpeed = 180f;
        var scout = scoutObject.AddComponent<ScoutController>();
        scout.minVisualAngle = 0.2f;
        scout.maxVisualAngle = 0.8f;
        scout.detectionSpeed = 2f;
        scout.waypointCompletionDistance = 3f;
        scoutObject.SetActive(true);

        // Two seconds with the ship kept behind the scout.
        for (int i = 0; i < 120; i++)
        {
            shipObject.transform.position = scoutObject.transform.position - scoutObject.transform.forward * 300f;
            Engine.RunFrame();
        }
        Assert.False(scout.IsPlayerFullySeen);

        for (int i = 0; i < 10 && !scout.IsPlayerFullySeen; i++)
        {
            shipObject.transform.position = scoutObject.transform.position + scoutObject.transform.forward * 300f;
            Engine.RunFrame();
        }
        Assert.True(scout.IsPlayerFullySeen);
    }

    /// <summary>
    /// A scout entering a look-at state stops its mover's per-frame turn, so the ship no longer
    /// turns toward its mover's command target once that command is cleared.
    /// </summary>
    [Fact]
    public void EnteringALookAtStateStopsTheMoversPerFrameTurn()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("NumberUtil").AddComponent<NumberUtil>();
        var scoutObject = new GameObject("Scout");
        scoutObject.SetActive(false);
        scoutObject.transform.position = new Vector3(100f, 0f, 0f);
        scoutObject.AddComponent<PhotonView>();
        scoutObject.AddComponent<Rigidbody>().useGravity = false;
        scoutObject.AddComponent<SpaceCraft>();
        var mover = scoutObject.AddComponent<NpcShipMover>();
        mover.ySpeed = 90f;
        var scout = scoutObject.AddComponent<ScoutController>();
        scout.enabled = false;
        scoutObject.SetActive(true);
        mover.StartCoroutine(nameof(NpcShipMover.RotatePerFrame));

        new LookAtPositionStateLogic(scout, () => new Vector3(100f, 0f, 100f)).LogicEnter();
        mover.ClearCommand();
        var facing = scoutObject.transform.forward;
        Engine.RunFrames(30);
        Assert.Equal(0f, Vector3.Angle(facing, scoutObject.transform.forward), 1);
    }

    static SocketPayloadConsumer MakeConsumer(out CarryablesSocket socket)
    {
        var go = new GameObject("CellSocket");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        socket = go.AddComponent<CarryablesSocket>();
        socket._carrier = go.AddComponent<Carrier>();
        var consumer = go.AddComponent<SocketPayloadConsumer>();
        consumer.consumptionDuration = 2f;
        consumer.consumptionCooldown = 1f;
        consumer.onPayloadInserted = new UnityEvent();
        consumer.onPayloadConsumed = new UnityEvent();
        consumer.onCooledDown = new UnityEvent();
        go.SetActive(true);
        Engine.RunFrame();
        return consumer;
    }

    static CarryableObject MakeCarryable(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var carryable = go.AddComponent<CarryableObject>();
        go.SetActive(true);
        return carryable;
    }

    /// <summary>
    /// A power cell put into the socket powers its stat collection while it burns
    /// (consumptionDuration), is then consumed, and after the cooldown is disposed of and the
    /// socket emptied.
    /// </summary>
    [Fact]
    public void AnInsertedPowerCellBurnsCoolsDownAndIsReleased()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var consumer = MakeConsumer(out var socket);
        int inserted = 0, consumed = 0, cooled = 0;
        consumer.onPayloadInserted.AddListener(() => inserted++);
        consumer.onPayloadConsumed.AddListener(() => consumed++);
        consumer.onCooledDown.AddListener(() => cooled++);
        var cell = MakeCarryable("PowerCell");
        cell.gameObject.AddComponent<PowerSourceContainer>();
        var stats = cell.gameObject.AddComponent<AttributeStatCollection>();

        socket.TryInsertCarryable(cell);

        Assert.Equal(1, inserted);
        Assert.True(stats.HasAbility(ResourceAssets.Attributes.Abilities.PowerSourcePowered));
        Engine.RunFrames(100);
        Assert.Equal(0, consumed);
        Engine.RunFrames(30);
        Assert.Equal(1, consumed);
        Assert.False(stats.HasAbility(ResourceAssets.Attributes.Abilities.PowerSourcePowered));
        Assert.Same(cell, socket.Payload);
        Assert.Equal(0, cooled);
        Engine.RunFrames(70);
        Assert.Equal(1, cooled);
        Assert.Null(socket.Payload);
        Assert.True(cell == null);
    }

    /// <summary>
    /// Something that is no power source put into the socket is heard as inserted, but nothing
    /// burns and it stays in the socket.
    /// </summary>
    [Fact]
    public void ACarryableThatIsNoPowerSourceIsNotConsumed()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var consumer = MakeConsumer(out var socket);
        int inserted = 0, consumed = 0;
        consumer.onPayloadInserted.AddListener(() => inserted++);
        consumer.onPayloadConsumed.AddListener(() => consumed++);
        var crate = MakeCarryable("Crate");
        var logs = new System.Collections.Generic.List<LogType>();
        void Collect(string message, string stack, LogType type) => logs.Add(type);
        Application.logMessageReceived += Collect;
        try
        {
            socket.TryInsertCarryable(crate);
            Engine.RunFrames(300);
        }
        finally
        {
            Application.logMessageReceived -= Collect;
        }

        Assert.Equal(1, inserted);
        Assert.Equal(0, consumed);
        Assert.Same(crate, socket.Payload);
        Assert.Contains(LogType.Warning, logs);
        Assert.DoesNotContain(LogType.Exception, logs);
        Assert.DoesNotContain(LogType.Error, logs);
    }
}
