using System.Collections.Generic;
using System.Reflection;
using Gameplay;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN;
using SYSALIN.Client.Audio;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The points where a job asks a stand-in about the scene (a view ray, a radius, a trigger, a GUI click, an
/// event's end, the lobby's rooms) and now gets the scene's answer, each through the project's code at that point.
/// </summary>
[Collection("Engine")]
public class StandInQueriesTests
{
    private static LocalPlayer MakeLocalPlayer(Vector3 position)
    {
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.transform.position = position;
        var player = playerObject.AddComponent<LocalPlayer>();
        LocalPlayer.Instance = player;
        player.HP.MaxHealth = 100;
        player.HP.Health = 100;
        return player;
    }

    private static AbstractInteractable MakeInteractable(string name, Vector3 position, int layer)
    {
        var go = new GameObject(name) { layer = layer };
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        return go.AddComponent<AbstractInteractable>();
    }

    /// <summary>
    /// Interacting (core J21): the view ray from the camera takes the nearest collider on the Interactable layer (a
    /// nearer pane on another layer is passed through), highlights it within reach, and clears it when the view turns away.
    /// </summary>
    [Fact]
    public void TheViewRayHighlightsTheNearestInteractableOnItsLayerAndClearsItWhenTurnedAway()
    {
        Engine.Reset();
        LayerMask.SetLayerName(9, CGLayers.INTERACTABLE_LAYER_NAME);
        try
        {
            MakeLocalPlayer(Vector3.zero);
            var camera = new GameObject("Camera");
            camera.transform.position = new Vector3(0f, 1.6f, 0f);
            new GameObject("Pane") { layer = 0 }.AddComponent<BoxCollider>().transform.position = new Vector3(0f, 1.6f, 0.6f);
            var lever = MakeInteractable("Lever", new Vector3(0f, 1.6f, 1.5f), 9);
            var panel = MakeInteractable("Panel", new Vector3(0f, 1.6f, 4f), 9);
            var handler = new RaycastHandler { cameraTransform = camera.transform };

            Assert.True(handler.RaycastInteractables());
            Assert.Same(lever, handler.Current);
            Assert.Equal(1f, handler.CurrentIntersectionPoint.Value.z, 3);
            Assert.True(lever.Activated);
            Assert.False(panel.Activated);

            camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            Assert.False(handler.RaycastInteractables());
            Assert.Null(handler.Current);
            Assert.False(lever.Activated);
        }
        finally
        {
            LocalPlayer.Instance = null;
            LayerMask.ResetLayers();
        }
    }

    /// <summary>
    /// Hazard volumes (gameplay J22): the engine's fixed step sends OnTriggerEnter when the player's body moves into the
    /// vent's trigger and OnTriggerExit when it leaves; a crate resting inside hurts no one.
    /// </summary>
    [Fact]
    public void AHazardVolumeHurtsThePlayerWhoseBodyMovesIntoItUntilItMovesOut()
    {
        Engine.Reset();
        var player = MakeLocalPlayer(Vector3.zero);
        try
        {
            new GameObject("HPManager").AddComponent<PlayerHPManager>();
            var vent = new GameObject("Vent");
            var trigger = vent.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(4f, 4f, 4f);
            var volume = vent.AddComponent<PlayerDamageVolumeTrigger>();
            volume.damageAmount = 10f;
            volume.damageInterval = 1f;
            var crate = new GameObject("Crate");
            crate.AddComponent<BoxCollider>();
            crate.AddComponent<Rigidbody>().isKinematic = true;
            var body = new GameObject("PlayerBody") { tag = PlayerDamageVolumeTrigger.PLAYER_TAG };
            body.AddComponent<CapsuleCollider>();
            body.AddComponent<Rigidbody>().isKinematic = true;
            body.transform.position = new Vector3(10f, 0f, 0f);

            Engine.RunFrames(90);
            Assert.Equal(100, player.HP.Health);

            body.transform.position = new Vector3(1f, 0f, 0f);
            Engine.RunFrames(90);
            Assert.Equal(80, player.HP.Health);

            body.transform.position = new Vector3(10f, 0f, 0f);
            Engine.RunFrames(120);
            Assert.Equal(80, player.HP.Health);
        }
        finally
        {
            LocalPlayer.Instance = null;
        }
    }

    private static OrbitObject MakeCraft(string name, Vector3 position, float hullHitPoints = 0f)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<PhotonView>();
        go.AddComponent<SphereCollider>().radius = 5f;
        var craft = go.AddComponent<OrbitObject>();
        if (hullHitPoints > 0f)
        {
            var hull = go.AddComponent<DestroyableComponent>();
            hull._orbitObject = craft;
            hull.HitPoints = hullHitPoints;
        }
        go.SetActive(true);
        return craft;
    }

    /// <summary>
    /// Radius effects (ship J9): EffectFactory.SpawnEffect with radial targeting puts the effect on each craft whose
    /// collider lies within the radius, and not on one far off; the damage over time is dealt here only to the crafts
    /// this client owns (the other player's craft takes it on that player's client).
    /// </summary>
    [Fact]
    public void ARadiusEffectLandsOnTheCraftsWithinItsRadiusAndHurtsThoseThisClientOwns()
    {
        Engine.Reset();
        var near = MakeCraft("Near", new Vector3(10f, 0f, 0f), 100f);
        var edge = MakeCraft("Edge", new Vector3(0f, 0f, -54f), 100f);
        var far = MakeCraft("Far", new Vector3(500f, 0f, 0f));
        var nearHull = near.GetComponent<DestroyableComponent>();
        var edgeHull = edge.GetComponent<DestroyableComponent>();
        edge.GetComponent<PhotonView>().OwnerActorNr = 2;
        var field = Engine.CreatePrefab("DamageField").AddComponent<EffectDistributor>();
        field.effect = new DamageOverTime { damagePerTick = 30f, Duration = 1000 };

        EffectFactory.SpawnEffect(field, near, new RadialTargeting { targettingPosition = Vector3.zero, radius = 50f });
        Engine.RunFrames(30);

        Assert.NotNull(near.GetComponentInChildren<EffectDistributor>());
        Assert.NotNull(edge.GetComponentInChildren<EffectDistributor>());
        Assert.Null(far.GetComponentInChildren<EffectDistributor>());
        Assert.InRange(nearHull.HitPoints, 83f, 87f);
        Assert.Equal(100f, edgeHull.HitPoints);
    }

    /// <summary>
    /// Gravity scoop (ship J10): the scoop's ray toward a floating item reaches the item's detection collider on the
    /// scoop's target layers within its range; an item out of range, or whose collider is on another layer, is occluded.
    /// </summary>
    [Fact]
    public void TheScoopsRaySeesAnItemOnItsTargetLayersWithinRange()
    {
        Engine.Reset();
        var scoopObject = new GameObject("Scoop");
        scoopObject.SetActive(false);
        var scoop = scoopObject.AddComponent<SYSALIN.Ship.Modules.CarryableAttractor>();
        scoop.MaxRange = new ModifiableFloat(30f, ModifiableFloat.ModOp.Multiply);
        var itemObject = new GameObject("Ore") { layer = 6 };
        itemObject.transform.position = new Vector3(0f, 0f, 20f);
        itemObject.AddComponent<PhotonView>();
        var item = itemObject.AddComponent<SYSALIN.Objects.CarryableObject>();
        item.shipDetectionCollider = itemObject.AddComponent<SphereCollider>();
        var hullPlate = new GameObject("HullPlate") { layer = 10 };
        hullPlate.transform.position = new Vector3(0f, 0f, 10f);
        hullPlate.AddComponent<BoxCollider>();

        Assert.False(scoop.IsOccluded(Vector3.zero, itemObject.transform.position, item));

        itemObject.layer = 0;
        Assert.True(scoop.IsOccluded(Vector3.zero, itemObject.transform.position, item));

        itemObject.layer = 6;
        itemObject.transform.position = new Vector3(0f, 0f, 45f);
        Assert.True(scoop.IsOccluded(Vector3.zero, itemObject.transform.position, item));
    }

    /// <summary>
    /// Proximity mines (ship J25): the velocity the mine's controller gives its body on each fixed step moves it, so a
    /// mine set on a ship 40 units off homes in and explodes on reaching it, well before its fuse runs out.
    /// </summary>
    [Fact]
    public void AMineSetOnAShipFliesToItAndExplodesThere()
    {
        Engine.Reset();
        var ship = MakeCraft("Ship", new Vector3(0f, 0f, 40f));
        ship.hitPoints = 300f;
        ship.Faction = 2;
        float damage = 0f;
        ship.DamageReceived += (amount, point, source, type) => damage += amount;
        var mineObject = new GameObject("Mine");
        mineObject.SetActive(false);
        mineObject.AddComponent<PhotonView>();
        var craft = mineObject.AddComponent<SpaceCraft>();
        mineObject.AddComponent<Rigidbody>();
        mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var mine = mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ProximityMineController>();
        mine.startingSpeed = 20f;
        mine.distanceToTargetToExplode = 3f;
        mine.blastRadius = 10f;
        mine.explosionDamage = 50f;
        mine.explosionTimerAfterTargetFound = 10f;
        mineObject.SetActive(true);
        Engine.RunFrame();

        mine.ForceTarget(ship);
        Engine.RunFrames(60);
        Assert.Equal(0f, damage);
        Assert.InRange(mineObject.transform.position.z, 15f, 25f);

        Engine.RunFrames(60);
        Assert.True(damage > 0f);
        Assert.InRange(Vector3.Distance(mineObject.transform.position, ship.transform.position), 0f, 3.5f);
    }

    /// <summary>
    /// Debug menu (core J07/J08): the frame loop draws the shown menu's OnGUI, and a click on a page's button opens
    /// that page; "Close" hides the menu.
    /// </summary>
    [Fact]
    public void AClickOnAPageButtonOfTheShownDebugMenuOpensThatPage()
    {
        Engine.Reset();
        new GameObject("InputManager").AddComponent<InputManager>();
        var toggle = new InputAction("ToggleDebugMenu", InputActionType.Button, "<Keyboard>/f1");
        var menuObject = new GameObject("DebugMenu");
        menuObject.SetActive(false);
        var menu = menuObject.AddComponent<DebugMenu>();
        menu._toggleInGameMenu = toggle;
        menu._debugInputActions = new DebugInputActions();
        foreach (var field in typeof(DebugInputActions).GetFields())
        {
            if (field.FieldType == typeof(InputAction))
            {
                field.SetValue(menu._debugInputActions, new InputAction(field.Name));
            }
        }
        menuObject.SetActive(true);
        Engine.RunFrame();

        toggle.Trigger(1f);
        Assert.True(DebugMenu.IsDebugMenuVisible);
        UnityEngine.Input.ClickGUI("Destroy Object Module");
        Engine.RunFrame();
        Assert.IsType<DebugDestroyObject>(menu._currentSelectedMenu);

        UnityEngine.Input.ClickGUI("Close");
        Engine.RunFrame();
        Assert.False(DebugMenu.IsDebugMenuVisible);
    }

    /// <summary>
    /// Voice lines (core J30): a started line ends after its event's length on the frame loop, and only then does the
    /// queued line start and, in its turn, end.
    /// </summary>
    [Fact]
    public void AQueuedVoiceLinePlaysAfterTheFirstEndsAtItsEventsLength()
    {
        Engine.Reset();
        const string line = "event:/Voice/Line";
        FMODUnity.RuntimeManager.GetEventDescription(line).setLength(1000);
        try
        {
            var voiceObject = new GameObject("Voice");
            voiceObject.SetActive(false);
            var voice = voiceObject.AddComponent<VoiceController>();
            var inspector = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(VoiceController).GetField("homunculusRef", inspector).SetValue(voice, new CsObjectReference());
            typeof(VoiceController).GetField("voiceEventNameReference", inspector).SetValue(voice, new FMODUnity.EventReference { Path = line });
            voiceObject.SetActive(true);
            Engine.RunFrame();
            var ended = new List<string>();

            voice.PlayMessage(DashboardMessages.VitalInitWarningMessageId, AbstractShipStatusEvent.NotificationEventPriority.Low, done => ended.Add("warning"));
            voice.PlayMessage(DashboardMessages.VitalInitAllDeviceMessageId, AbstractShipStatusEvent.NotificationEventPriority.Low, done => ended.Add("all devices"));
            Engine.RunFrames(45);
            Assert.Empty(ended);

            Engine.RunFrames(30);
            Assert.Equal(new[] { "warning" }, ended);

            Engine.RunFrames(75);
            Assert.Equal(new[] { "warning", "all devices" }, ended);
        }
        finally
        {
            FMODUnity.RuntimeManager.GetEventDescription(line).setLength(0);
        }
    }

    /// <summary>
    /// Browsing games (ui J4): back on the master server from the first room, the matchmaker's request for the list joins
    /// the lobby, and the visible rooms the server holds reach its list; a room the server closes leaves it.
    /// </summary>
    [Fact]
    public void TheLobbyListsTheRoomsTheServerHoldsToTheMatchmaker()
    {
        Engine.Reset();
        var listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        // The matchmaker subscribes its listener once a process; the engine's reset gave Photon a new client.
        typeof(MatchMaker).GetField("_listener", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        try
        {
            MatchMaker.matchmakingRooms.Clear();
            PhotonNetwork.NetworkingClient.AddServerRoom("zulu", 2, 4);
            PhotonNetwork.NetworkingClient.AddServerRoom("hidden", 1, 4, isVisible: false);
            Rooms.JoinOfflineRoom();
            PhotonNetwork.LeaveRoom();
            Engine.RunFrames(3);

            MatchMaker.RequestListOfRooms();
            Engine.RunFrames(2);
            Assert.True(PhotonNetwork.InLobby);
            var zulu = Assert.Single(MatchMaker.matchmakingRooms);
            Assert.Equal("zulu", zulu.RoomUid);
            Assert.Equal(2u, zulu.Players);

            PhotonNetwork.NetworkingClient.RemoveServerRoom("zulu");
            Engine.RunFrames(2);
            Assert.Empty(MatchMaker.matchmakingRooms);
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(listed);
        }
    }
}
