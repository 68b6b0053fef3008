using System.Collections.Generic;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;
using EMarkerType = UI.ObjectMarker.ObjectMarkerData.EMarkerType;

/// <summary>
/// Object markers (job 20): markers of tracked objects added to the scene's marker repository and
/// shown or hidden by the cockpit marker viewer's type filter, and the rules both rest on
/// (flag types, hiding owned by someone else, duplicate adds, removal of unknown markers).
/// </summary>
[Collection("Engine")]
public class UiMarkerTests
{
    private static ObjectMarkerData Marker(EMarkerType type, Transform target = null)
    {
        return new ObjectMarkerData { MarkerType = type, FollowTarget = target };
    }

    [Fact]
    public void ViewerHidesMarkersOfFilteredTypesAddedToTheRepositoryAndShowsThemAgain()
    {
        Engine.Reset();
        ObjectMarkerRepository repository = new GameObject("markers").AddComponent<ObjectMarkerRepository>();
        ObjectMarkerViewer viewer = new GameObject("cockpit").AddComponent<ObjectMarkerViewer>();
        Engine.RunFrames(1);
        viewer.SetDisableSpecificMarkerTypes(new List<EMarkerType> { EMarkerType.SpaceCraft });

        Transform ship = new GameObject("enemy ship").transform;
        ObjectMarkerData shipMarker = Marker(EMarkerType.SpaceCraft, ship);
        ObjectMarkerData crate = Marker(EMarkerType.Item, new GameObject("crate").transform);
        repository.Add(shipMarker);
        repository.Add(crate);

        Assert.Same(shipMarker, repository.GetMarker(ship));
        Assert.True(shipMarker.MarkerHidden);
        Assert.False(crate.MarkerHidden);

        viewer.SetEnableAllMarkers(true);
        Assert.False(shipMarker.MarkerHidden);
    }

    // Types are flags: a turret marker (Turret | Structure) is hidden with either flag, and
    // disabling every marker hides all types.
    [Fact]
    public void ViewerHidesCombinedTypesByAnyOfTheirFlags()
    {
        Engine.Reset();
        ObjectMarkerRepository repository = new GameObject("markers").AddComponent<ObjectMarkerRepository>();
        ObjectMarkerViewer viewer = new GameObject("cockpit").AddComponent<ObjectMarkerViewer>();
        ObjectMarkerData turret = Marker(EMarkerType.Turret | EMarkerType.Structure);
        ObjectMarkerData player = Marker(EMarkerType.Player);
        repository.Add(turret);
        repository.Add(player);

        viewer.SetDisableSpecificMarkerTypes(new List<EMarkerType> { EMarkerType.Structure });
        Assert.True(turret.MarkerHidden);
        Assert.False(player.MarkerHidden);

        viewer.SetEnableAllMarkers(false);
        Assert.True(player.MarkerHidden);
        viewer.SetEnableSpecificMarkerTypes(new List<EMarkerType> { EMarkerType.Player, EMarkerType.Structure });
        Assert.False(player.MarkerHidden);
        Assert.True(turret.MarkerHidden);
    }

    // A marker hidden by something else (a stealthed craft) stays hidden when the filter lifts.
    [Fact]
    public void ViewerOnlyShowsAgainTheMarkersItHidItself()
    {
        Engine.Reset();
        ObjectMarkerRepository repository = new GameObject("markers").AddComponent<ObjectMarkerRepository>();
        ObjectMarkerViewer viewer = new GameObject("cockpit").AddComponent<ObjectMarkerViewer>();
        ObjectMarkerData stealthed = Marker(EMarkerType.SpaceCraft);
        stealthed.MarkerHidden = true;
        repository.Add(stealthed);

        viewer.SetDisableSpecificMarkerTypes(new List<EMarkerType> { EMarkerType.SpaceCraft });
        viewer.SetEnableAllMarkers(true);

        Assert.True(stealthed.MarkerHidden);
    }

    // Adding twice keeps one entry and one event; removing reports (after disposing) even a
    // marker the repository never held, and the removed marker is no longer found.
    [Fact]
    public void RepositoryIgnoresDuplicateAddsAndReportsEveryRemoval()
    {
        Engine.Reset();
        ObjectMarkerRepository repository = new GameObject("markers").AddComponent<ObjectMarkerRepository>();
        var added = new List<ObjectMarkerData>();
        var removed = new List<ObjectMarkerData>();
        repository.OnMarkerAdded += added.Add;
        repository.OnMarkerRemoved += removed.Add;
        Transform target = new GameObject("beacon").transform;
        ObjectMarkerData beacon = Marker(EMarkerType.Structure, target);
        ObjectMarkerData stranger = Marker(EMarkerType.Item);

        repository.Add(beacon);
        repository.Add(beacon);
        repository.Remove(beacon);
        repository.Remove(stranger);

        Assert.Equal(new[] { beacon }, added);
        Assert.Equal(new[] { beacon, stranger }, removed);
        Assert.Empty(repository.GetMarkers());
        Assert.Null(repository.GetMarker(target));
    }

    // Hovering a scanned, lockable marker and then an exit marker: the exit marker's tooltip
    // shows neither the scan nor the lock prompt.
    [Fact]
    public void TooltipOnExitMarkerAfterScannedMarkerShowsNoScanOrLockPrompt()
    {
        Engine.Reset();
        var root = new GameObject("ui").AddComponent<UIDocument>().rootVisualElement;
        var tooltip = new ObjectMarkerTooltip
        {
            mainLabel = new Label(), additionalLabel = new Label(),
            distanceLabel = new Label(), levelLabel = new Label(),
            scanKeybind = new UI.KeyBindVE(), lockKeybind = new UI.KeyBindVE(),
            ShowScan = true, ShowLock = true,
        };
        root.Add(tooltip.container);
        tooltip.DisplayObjectMarker(new ObjectMarkerData
            { shouldScan = true, Scanned = new EventVariable<bool>(true), Level = new EventVariable<int>(3) });
        tooltip.SetVisibility(true);
        Assert.Equal(DisplayStyle.Flex, tooltip.lockKeybind.style.display.value);

        Resources.Register("UI/ExitMarkerVE", ScriptableObject.CreateInstance<VisualTreeAsset>());
        tooltip.Display(new ExitMarkerVE { title = "EXIT" });

        Assert.Equal(DisplayStyle.None, tooltip.scanKeybind.style.display.value);
        Assert.Equal(DisplayStyle.None, tooltip.lockKeybind.style.display.value);
    }

    // Two crewmates' markers listen for voice: when one speaks, only that player's marker shows
    // the speaking indicator.
    [Fact]
    public void PlayerMarkerShowsSpeakingOnlyForItsOwnPlayer()
    {
        Engine.Reset();
        PlayerMarkerVE MarkerFor(string cloudId, int actor)
        {
            var player = new Photon.Realtime.Player("P" + actor, actor, false);
            player.CustomProperties[CloneStarConstants.UNITY_CLOUD_ID] = cloudId;
            var marker = new PlayerMarkerVE { _player = player, _speaking = new VisualElement() };
            marker._speaking.style.visibility = Visibility.Hidden;
            marker.SubscribeToVoip();
            return marker;
        }
        PlayerMarkerVE alice = MarkerFor("cloud-a", 2), bob = MarkerFor("cloud-b", 3);

        VivoxManager.RaiseSpeechDetected("cloud-a", true);
        alice.UnSubscribeToVoip();
        bob.UnSubscribeToVoip();

        Assert.Equal(Visibility.Visible, alice._speaking.style.visibility.value);
        Assert.Equal(Visibility.Hidden, bob._speaking.style.visibility.value);
    }

    // A mission behaviour whose marker list holds a null entry still has its markers taken over:
    // the null is skipped and the real marker is tracked for the mission.
    [Fact]
    public void QuestMarkersSkipANullEntryInTheBehavioursMarkerList()
    {
        Engine.Reset();
        var provider = new QuestMarkerProvider();
        var behaviour = new SYSALIN.Game.Missions.OpenDoor();
        ObjectMarkerData crate = Marker(EMarkerType.Item);
        behaviour.markerData.Add(null);
        behaviour.markerData.Add(crate);

        provider.UpdateMarkers(behaviour);

        Assert.Equal(new[] { crate }, provider.missionMementos[behaviour]);
    }

    // A disposed orbit-object marker lets go of its object: the object going out of the scene
    // afterwards no longer updates the marker.
    [Fact]
    public void ADisposedOrbitObjectMarkerIsNoLongerUpdatedByItsObject()
    {
        Engine.Reset();
        var nodeObject = new GameObject("Wreck");
        nodeObject.AddComponent<Photon.Pun.PhotonView>();
        var node = nodeObject.AddComponent<SYSALIN.Ship.Scanning.ScanNode>();
        Engine.RunFrames(1);
        var marker = new OrbitObjectMarker { AssociatedOrbitObject = node };
        marker.SubscribeEvents();
        Assert.True(marker.Enabled.Value);

        marker.Dispose();
        nodeObject.SetActive(false);

        Assert.True(marker.Enabled.Value);
    }
}
