using Gameplay.CompositeWeapons;
using Photon.Pun;
using SYSALIN.Space;
using UI.AimAssist;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// UI job 12, aim assist: the marker viewer shows the locks of the weapon the local player
/// controls.
/// </summary>
[Collection("Engine")]
public class AimAssistTests
{
    /// <summary>
    /// Taking control of a weapon whose scope shows aim assist puts a lock on the craft ahead
    /// and places it; letting go hides it.
    /// </summary>
    [Fact]
    public void TakingAWeaponShowsAndPlacesALockOnTheCraftAheadAndLeavingHidesIt()
    {
        Engine.Reset();
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var hudObject = new GameObject("AimAssist");
        hudObject.SetActive(false);
        hudObject.AddComponent<UIDocument>().rootVisualElement.layout = new Rect(0f, 0f, 1920f, 1080f);
        var viewer = hudObject.AddComponent<AimAssistMarkerViewer>();
        hudObject.SetActive(true);
        var turretObject = new GameObject("Turret");
        turretObject.SetActive(false);
        turretObject.AddComponent<PhotonView>();
        var turret = turretObject.AddComponent<CompositeWeaponModule>();
        turretObject.AddComponent<WeaponScope>().ShowAimAssist = true;
        turretObject.SetActive(true);
        Engine.RunFrames(1);
        var craftObject = new GameObject("Raider");
        craftObject.transform.position = new Vector3(0f, 0f, 100f);
        craftObject.AddComponent<PhotonView>();
        var marker = viewer.markers[craftObject.AddComponent<SpaceCraft>()];

        SYSALIN.MessageController.WeaponControlToggle.Publish(turret, true);
        Engine.RunFrames(1);

        Assert.True(marker.Visible);
        Assert.Equal(0.75f, marker.style.opacity.value, 2);
        Assert.Equal(960f, marker.style.translate.value.x.value, 1);
        Assert.Equal(540f, marker.style.translate.value.y.value, 1);

        SYSALIN.MessageController.WeaponControlToggle.Publish(turret, false);
        Engine.RunFrames(1);

        Assert.False(marker.Visible);
        Assert.Equal(0f, marker.style.opacity.value);

        hudObject.SetActive(false);
        var laterCraft = new GameObject("Late Raider");
        laterCraft.AddComponent<PhotonView>();
        Assert.False(viewer.markers.ContainsKey(laterCraft.AddComponent<SpaceCraft>()));
    }

    /// <summary>
    /// A craft that wakes before the viewer's first frame gets its marker then, without a fault.
    /// </summary>
    [Fact]
    public void ACraftWakingBeforeTheViewerStartsGetsItsMarker()
    {
        Engine.Reset();
        var errors = new System.Collections.Generic.List<System.Exception>();
        Engine.ExceptionReported += errors.Add;
        var hudObject = new GameObject("AimAssist");
        hudObject.AddComponent<UIDocument>();
        var viewer = hudObject.AddComponent<AimAssistMarkerViewer>();
        var craftObject = new GameObject("Raider");
        craftObject.AddComponent<PhotonView>();
        var craft = craftObject.AddComponent<SpaceCraft>();
        Engine.RunFrames(1);
        Engine.ExceptionReported -= errors.Add;

        Assert.Empty(errors);
        Assert.Same(viewer.container, viewer.markers[craft].parent);
    }
}
