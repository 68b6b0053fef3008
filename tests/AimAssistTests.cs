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
    }
}
