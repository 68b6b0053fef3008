using Gameplay.CompositeWeapons;
using SYSALIN.Client.Player.HUD;
using SYSALIN;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The weapon control screen's reload HUD (sysalin-core J26): its ammo gizmo reads the screen's
/// magazine.
/// </summary>
[Collection("Engine")]
public class ThreatReloadTests
{
    // J26: once a weapon takes control of the screen, the ammo gizmo shows the screen's magazine
    // and follows its reloads.
    [Fact]
    public void TheAmmoGizmoShowsTheScreensMagazineOnceAWeaponTakesControl()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hud = new GameObject("WeaponControlScreen");
        hud.SetActive(false);
        var screen = hud.AddComponent<HUD_WeaponControlScreen>();
        var magazine = hud.AddComponent<BulletMagazine>();
        magazine._socketProvider = hud.AddComponent<SYSALIN.Ship.Modules.CarryablesSocketProvider>();
        magazine.MaxLoadedBullets = 4;
        magazine.ammoLoaded = 2;
        var gizmoObject = new GameObject("AmmoGizmo");
        gizmoObject.transform.SetParent(hud.transform);
        var gizmo = gizmoObject.AddComponent<BulletMagazineGizmo>();
        gizmo.controller = screen;
        gizmo.ammoAmountLabel = gizmoObject.AddComponent<TextMeshProUGUI>();
        gizmo.ammoAmountSliderParent = new GameObject("Slider");
        gizmo.ammoAmountSlider = gizmo.ammoAmountSliderParent.AddComponent<Image>();
        gizmo.ammoWarningGroup = new GameObject("Warning");
        gizmo.ammoDepletedGroup = new GameObject("Depleted");
        hud.SetActive(true);
        Engine.RunFrames(1);

        MessageController.WeaponControlToggle.Publish(new GameObject("Turret").AddComponent<CompositeWeaponModule>(), true);
        Assert.Equal("2", gizmo.ammoAmountLabel.text);
        Assert.True(gizmo.ammoWarningGroup.activeSelf);

        magazine.AddAmmo(1);
        Assert.Equal("3", gizmo.ammoAmountLabel.text);
    }
}
