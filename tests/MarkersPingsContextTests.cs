using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Input;
using UI.ObjectMarker;
using UI.Ping;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;
using EMarkerType = UI.ObjectMarker.ObjectMarkerData.EMarkerType;

/// <summary>
/// The InteractionMode group brought into the build: object markers placed by the cockpit's
/// marker viewer (job 20), shared pings drawn by the ping viewer (job 21) and the context info
/// controller's device modes (job 23).
/// </summary>
[Collection("Engine")]
public class MarkersPingsContextTests
{
    /// <summary>
    /// Job 20: markers added to the repository are placed on the screen each frame: one ahead of
    /// the camera where it shows, one above it higher on the screen (y counted down), one far to
    /// the right clamped to the margin, and one beyond its type's visibility distance hidden.
    /// </summary>
    [Fact]
    public void TheMarkerViewerPlacesRepositoryMarkersAndClampsThoseOffScreen()
    {
        Engine.Reset();
        var cameraObject = new GameObject("Camera") { tag = "MainCamera" };
        cameraObject.AddComponent<Camera>();
        var repository = new GameObject("markers").AddComponent<ObjectMarkerRepository>();
        var viewerObject = new GameObject("cockpit");
        viewerObject.SetActive(false);
        var viewer = viewerObject.AddComponent<ObjectMarkerViewer>();
        var visibility = ScriptableObject.CreateInstance<MarkerVisibility>();
        visibility.MarkerType = EMarkerType.Item;
        visibility.DefaultConfig = new MarkerVisibility.MarkerVisibilityConfig { NearDistance = 50f, FarDistance = 150f };
        viewer.Visibility = new List<MarkerVisibility> { visibility };
        viewerObject.AddComponent<UIDocument>().rootVisualElement.layout = new Rect(0f, 0f, 1920f, 1080f);
        viewerObject.SetActive(true);
        Engine.RunFrames(1);

        ObjectMarkerData Add(Vector3 position)
        {
            var target = new GameObject("target").transform;
            target.position = position;
            var data = new ObjectMarkerData { MarkerType = EMarkerType.Item, FollowTarget = target };
            repository.Add(data);
            return data;
        }
        var ahead = viewer._markerElements[Add(new Vector3(0f, 0f, 10f))];
        var above = viewer._markerElements[Add(new Vector3(0f, 2f, 10f))];
        var right = viewer._markerElements[Add(new Vector3(100f, 0f, 10f))];
        var far = viewer._markerElements[Add(new Vector3(0f, 0f, 500f))];
        Engine.RunFrames(1);

        Assert.True(ahead.IsVisible);
        Assert.False(ahead.Clamped);
        Assert.Equal(960f, ahead.style.translate.value.x.value, 1);
        Assert.Equal(540f, ahead.style.translate.value.y.value, 1);
        Assert.False(above.Clamped);
        Assert.Equal(960f, above.style.translate.value.x.value, 1);
        // 2 up at 10 ahead with a 60° view is 0.173 of the height above the centre.
        Assert.Equal(352.9f, above.style.translate.value.y.value, 1);
        Assert.True(right.Clamped);
        Assert.Equal(1920f - viewer.ClampMargin.x, right.style.translate.value.x.value, 1);
        Assert.False(far.IsVisible);
    }

    /// <summary>
    /// Job 21: once the local player and its inventory exist, a ping shared on an item is drawn
    /// by the ping viewer with its text, and goes back to the pool when the item's ping is
    /// cleared.
    /// </summary>
    [Fact]
    public void ASharedPingIsDrawnByThePingViewerAndHiddenWhenCleared()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var pingsObject = new GameObject("Pings");
        pingsObject.AddComponent<PhotonView>().ViewID = 911;
        var pings = pingsObject.AddComponent<PingComponent>();
        var viewerObject = new GameObject("PingViewer");
        viewerObject.SetActive(false);
        var doc = viewerObject.AddComponent<UIDocument>();
        var viewer = viewerObject.AddComponent<PingViewer>();
        viewer.PingPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>();
        viewerObject.SetActive(true);
        Engine.RunFrames(2);
        Assert.False(viewer._initialized);

        SpawnLocalPlayer();
        Engine.RunFrames(3);
        Assert.True(viewer._initialized);

        var item = Pingable(new GameObject("Turret"), 912);
        item.PingDefinitons[0].name = "Enemy here";
        pings.SharePing(item.PingDefinitons[0], new PingComponent.PingTargetInfo { Item = item });
        Engine.RunFrames(1);

        var ping = Assert.Single(doc.rootVisualElement.Children().OfType<PingVE>());
        Assert.Equal("Enemy here", ping.pingText.text);
        Assert.Equal(DisplayStyle.Flex, ping.style.display.value);

        item.ClearPing();
        Assert.Empty(viewer.pingMarkers);
        Assert.Equal(DisplayStyle.None, ping.style.display.value);
    }

    /// <summary>
    /// Job 23: the context info controller hears the player switch between gamepad and mouse and
    /// keyboard once the game loop has entered the round.
    /// </summary>
    [Fact]
    public void ContextInfoHearsTheInputDeviceSwitchOnceTheRoundIsActive()
    {
        Engine.Reset();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        new GameObject(nameof(GSIngame)).transform.SetParent(machine.transform);
        machine.transform.Find(nameof(GSIngame)).gameObject.AddComponent<GSIngame>();
        new GameObject("LevelManager").AddComponent<SYSALIN.Game.LevelManager>();
        new GameObject("RoomManager").AddComponent<SYSALIN.Game.RoomManager>();
        new GameObject("StatusManager").AddComponent<SYSALIN.Game.StatusManager>();
        new GameObject("DialogSystem").AddComponent<SYSALIN.UI.DialogSystem>();
        new GameObject("OverwatchLoadingUI").AddComponent<SYSALIN.UI.OverwatchLoadingUI>();
        new GameObject("Configurations").AddComponent<SYSALIN.Configurations>();
        new GameObject("GameControl").AddComponent<GameControl>();
        new GameObject("NetRunner").AddComponent<SYSALIN.NetRunner>();
        Rooms.JoinOfflineRoom();
        SpawnLocalPlayer();
        new GameObject("GameLoop").AddComponent<GameLoopController>();
        var controller = new GameObject("ContextInfo").AddComponent<ContextInfoController>();
        var logs = new List<string>();
        void Collect(string message, string stack, UnityEngine.LogType type) => logs.Add(message);
        Application.logMessageReceived += Collect;
        try
        {
            Engine.RunFrames(3);
            var devices = new GamepadUsageDetection();
            devices.SetGamepadUsage(true);
            Assert.False(controller._initialized);

            machine.ChangeState<GSIngame>();
            Assert.True(controller._initialized);
            devices.SetGamepadUsage(true);
            devices.SetGamepadUsage(false);
            Assert.Equal(new[] { "GamePad", "MouseKeyboard" }, logs.Where(l => l == "GamePad" || l == "MouseKeyboard"));
        }
        finally
        {
            Application.logMessageReceived -= Collect;
        }
    }

    /// <summary>
    /// The local player's character as the spawn system makes it (player, parameters, stats,
    /// inventory, input, animator).
    /// </summary>
    static void SpawnLocalPlayer()
    {
        new GameObject("GameplayManager").AddComponent<SYSALIN.Game.GameplayManager>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.AddComponent<PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<PlayerParameters>();
        playerObject.AddComponent<PlayerStatsComponent>();
        playerObject.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        playerObject.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(playerObject.transform);
        playerObject.AddComponent<LocalPlayer>().Locomotion = locomotion;
        playerObject.SetActive(true);
    }

    static PingableItem Pingable(GameObject collectionObject, int viewId)
    {
        var view = collectionObject.AddComponent<PhotonView>();
        view.ViewID = viewId;
        var collection = collectionObject.AddComponent<PingableItemCollection>();
        collection.photonView = view;
        var item = new GameObject("PingSpot").AddComponent<PingableItem>();
        item.transform.SetParent(collectionObject.transform);
        item.PingDefinitons.Add(ScriptableObject.CreateInstance<PingDefinition>());
        collection.items = new List<PingableItem> { item };
        return item;
    }

    [Fact]
    public void AFocusPulseStartedAgainHidesItsRingAgain()
    {
        Engine.Reset();
        var doc = new GameObject("Markers").AddComponent<UIDocument>();
        var marker = new VisualElement();
        doc.rootVisualElement.Add(marker);
        var focus = new FocusCircleAnimation(marker);
        focus.Start();
        Engine.RunFrames(60);
        focus.Start();
        Engine.RunFrames(60);

        Assert.False(focus.running);
        Assert.Contains(BaseMarkerVE.MARKER_CONTAINER_HIDDEN, marker.GetClasses());
    }
}
