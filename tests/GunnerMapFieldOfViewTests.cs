using Gameplay.Carryables;
using Gameplay.CompositeWeapons;
using Photon.Pun;
using Cinemachine;
using SYSALIN.Client;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.HUD;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Client.UI.Terminals.TacticalMap;
using SYSALIN.Core;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core jobs 25, 26, 33, 35 and 38, each from the entry the engine or the player reaches.
/// </summary>
[Collection("Engine")]
public class GunnerMapFieldOfViewTests
{
    /// <summary>
    /// Job 26: the local player taking a turret seat hands its weapon module to the gunner HUD.
    /// </summary>
    [Fact]
    public void TakingATurretSeatMakesItsWeaponTheGunnerScreensWeapon()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hud = new GameObject("WeaponControlScreen");
        var screen = hud.AddComponent<HUD_WeaponControlScreen>();
        var weapon = new GameObject("Turret");
        var module = weapon.AddComponent<CompositeWeaponModule>();
        var seat = new GameObject("TurretSeat");
        seat.transform.SetParent(weapon.transform);
        var view = seat.AddComponent<PhotonView>();
        view.OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TurretChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Carrier>();
        chair.Module = module;
        module.Chair = chair;
        Engine.RunFrames(1);

        chair.TrySitInChair();

        Assert.Same(PhotonNetwork.LocalPlayer, view.Owner);
        Assert.Same(module, screen.ActiveWeaponModule);
    }

    static SpaceCraft MakeCraft(string name)
    {
        var craft = new GameObject(name);
        craft.AddComponent<PhotonView>();
        return craft.AddComponent<SpaceCraft>();
    }

    /// <summary>
    /// Job 35: while the tactical map's object manager is enabled, the objects that come into the
    /// sector the session enters are listed for the map and leave with them; once the sector is
    /// left, its new objects are not listed.
    /// </summary>
    [Fact]
    public void TheMapListsTheEnteredSectorsObjectsAsTheyComeAndGo()
    {
        Engine.Reset();
        new GameObject("TacticalMap").AddComponent<UISpaceObjectsManager>();
        var sector = new GameSessionSector("Sector", 0);
        new WelcomeSectorManager(sector, false).Execute(null);
        var craft = MakeCraft("Raider");
        var wreck = MakeCraft("Wreck");

        sector.AddOrbitObject(craft);
        sector.AddOrbitObject(wreck);
        sector.RemoveOrbitObject(wreck);
        Assert.Equal(new SYSALIN.Utils.IBaseObject[] { craft }, UISpaceObjectsManager.Objects);

        SectorController.ExitSector();
        sector.AddOrbitObject(wreck);
        Assert.DoesNotContain(wreck, UISpaceObjectsManager.Objects);
    }

    /// <summary>
    /// Job 38: the camera's field of view widens while the game loop runs the game faster than
    /// normal (60 at twice the speed gives 90), and goes back at normal speed; a slowed game
    /// never narrows it.
    /// </summary>
    [Fact]
    public void TheFieldOfViewFollowsTheGameLoopsTimeScale()
    {
        Engine.Reset();
        new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        var camera = new GameObject("PlayerCamera").AddComponent<CinemachineVirtualCamera>();
        camera.m_Lens.FieldOfView = 60f;
        var fov = camera.gameObject.AddComponent<CinemachineVirtualCameraFieldOfView>();
        fov.CinemachineVirtualCamera = camera;
        Engine.RunFrames(2);

        Time.timeScale = 2f;
        Engine.RunFrames(1);
        Assert.Equal(90f, fov.FieldOfView(), 3);

        Time.timeScale = 1f;
        Engine.RunFrames(1);
        Assert.Equal(60f, fov.FieldOfView(), 3);

        Time.timeScale = 0.5f;
        Engine.RunFrames(1);
        Assert.Equal(60f, fov.FieldOfView(), 3);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Job 26, shot sync: a shot fired through the synced shooter launches one of the pooled
    /// projectiles of the player's weapon with its launcher's damage, and it flies on; a shot
    /// from a launcher the ship lacks launches nothing.
    /// </summary>
    [Fact]
    public void ASyncedShotLaunchesAPooledProjectileFromTheLaunchersWeapon()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var ship = new GameObject("PlayerShip");
        ship.AddComponent<PhotonView>().OwnerActorNr = PhotonNetwork.LocalPlayer.ActorNumber;
        var gun = new GameObject("Gun");
        gun.SetActive(false);
        gun.transform.SetParent(ship.transform);
        var source = gun.AddComponent<ShipWeaponSource>();
        source.launcherId = 4;
        source.damage = 12f;
        var shell = new GameObject("Shell");
        shell.transform.SetParent(gun.transform);
        var projectile = shell.AddComponent<ClientProjectile>();
        shell.SetActive(false);
        gun.SetActive(true);
        var shooterObject = new GameObject("Shooter");
        shooterObject.AddComponent<PhotonView>();
        var shooter = shooterObject.AddComponent<PlayerSyncedProjectilesShooter>();
        Engine.RunFrames(1);

        shooter.FireProjectile(0, new Vector3(0, 0, 5), Vector3.forward, 7, 9);
        Assert.False(shell.activeSelf);

        shooter.FireProjectile(0, new Vector3(0, 0, 5), Vector3.forward, 7, 4);
        Assert.True(shell.activeSelf);
        Assert.Equal(12f, projectile.Damage);
        Assert.Equal(7, projectile.TargetSystemId);
        Engine.RunFrames(5);
        Assert.True(shell.transform.position.z > 5f);
    }
}
