using System.Collections.Generic;
using Cinemachine;
using Gameplay.Terminals;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using UI.Fabricator;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Jobs whose result or error path hangs on an answer of the engine or Photon: the
/// serializer leaves a RaycastHit[] null, the server refuses a room it does not hold, a hidden
/// element gets no click, and an unknown resource loads as null.
/// </summary>
[Collection("Engine")]
public class StandInAnswersTests
{
    /// <summary>
    /// Ship job 24: an NPC gunner's synced bolt flying through the player's ship hits it once
    /// (its hit buffer is allocated on the first check, as the engine leaves it null).
    /// </summary>
    [Fact]
    public void AnNpcGunnersSyncedBoltHitsThePlayersShipInItsPath()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var synchronizerObject = new GameObject("Projectiles");
        synchronizerObject.AddComponent<PhotonView>();
        var synchronizer = synchronizerObject.AddComponent<SyncedProjectilesSynchronizer>();
        var prefab = new GameObject("PROJ-NPC-BOLT");
        prefab.SetActive(false);
        var prefabObject = prefab.AddComponent<OrbitObject>();
        var bolt = prefab.AddComponent<SyncedProjectile>();
        bolt.Damage = new ModifiableFloat(25);
        bolt.HasDesignatedLifetime = true;
        bolt.DesignatedLifetime = 2f;
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefabObject));
        var shipObject = new GameObject("Player ship");
        shipObject.SetActive(false);
        shipObject.layer = 12;
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(100);
        shipObject.AddComponent<SphereCollider>().radius = 5;
        shipObject.transform.position = new Vector3(0, 0, 100);
        shipObject.SetActive(true);
        var gunnerObject = new GameObject("Gunner");
        gunnerObject.SetActive(false);
        gunnerObject.AddComponent<PhotonView>();
        gunnerObject.AddComponent<SpaceCraft>().Faction = 2;
        var gun = gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ShootingEnemyController>();
        gun.range = 500;
        gun.cooldown = 10;
        gun.projectileRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("PROJ-NPC-BOLT") };
        gunnerObject.SetActive(true);
        Engine.RunFrames(2);
        Assert.Equal(100f, ship.HitPoints);

        Engine.RunFrames(60);

        Assert.Equal(75f, ship.HitPoints);
        Assert.Single(synchronizer.Projectiles);
    }

    /// <summary>
    /// Core J06: from the game's own room the start put the player in, a room code that no room on
    /// the server has fails to join (OnJoinRoomFailed), and the player is taken back to that room,
    /// where the game starts again.
    /// </summary>
    [Fact]
    public void AnUnknownRoomCodeFailsToJoinAndTakesThePlayerBackToHisRoomsGame()
    {
        var tests = typeof(CoreStartJobsTests);
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        var machine = (GameStateMachine)tests.GetMethod("CreateStartScene", flags).Invoke(null, null);
        tests.GetMethod("RunStartIntoTheGame", flags).Invoke(null, new object[] { machine });
        string room = PhotonNetwork.CurrentRoom.Name;

        GSJoinExternalGame.Join("NO-SUCH-ROOM", null);
        Engine.RunFrames(10);

        Assert.Equal(room, PhotonNetwork.CurrentRoom?.Name);
        Assert.True(machine.IsInState<GSIngame>());
    }

    /// <summary>
    /// UI job 6: PhotonService.JoinRoom rejects its promise for a room the server does not hold,
    /// and joins one that it holds, whose listing then counts the player.
    /// </summary>
    [Fact]
    public void PhotonServiceJoinsOnlyARoomTheServerHolds()
    {
        Engine.Reset();
        var service = new GameObject("PhotonService").AddComponent<PhotonService>();
        service.timeBetweenReconnects = 60f;
        PhotonNetwork.ConnectUsingSettings();
        Engine.RunFrames(3);
        var held = PhotonNetwork.NetworkingClient.AddServerRoom("crew-7", 2, 6);

        string error = null;
        service.JoinRoom("nope-room").Catch(e => error = e.Message);
        Engine.RunFrames(3);
        Assert.Equal("Join Room Failed", error);
        Assert.False(PhotonNetwork.InRoom);

        bool joined = false;
        service.JoinRoom("crew-7").Then(() => joined = true);
        Engine.RunFrames(3);
        Assert.True(joined);
        Assert.Equal("crew-7", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(6, PhotonNetwork.CurrentRoom.MaxPlayers);
        Assert.Equal(3, held.PlayerCount);
    }

    /// <summary>
    /// UI job 33, fabricator: while the recycle tab shows, the hidden fabricate tab's action
    /// button gets no click and queues nothing; back on the fabricate tab it queues the print.
    /// </summary>
    [Fact]
    public void TheFabricatorsHiddenTabsActionButtonTakesNoClick()
    {
        Engine.Reset();
        new GameObject("GameManager").AddComponent<GameManager>();
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        LocalPlayer.Instance.playerNetworkActions.Inventory.Amounts["Alloy"] = 50;
        var fabricator = new GameObject("Fabricator");
        fabricator.SetActive(false);
        fabricator.AddComponent<PhotonView>();
        fabricator.AddComponent<SYSALIN.Ship.Hull.CarryablesSocket>()._carrier = fabricator.AddComponent<Gameplay.Carryables.Carrier>();
        var module = fabricator.AddComponent<FabricatorModule>();
        module.PowerDrain = fabricator.AddComponent<Gameplay.Power.PowerDrain>();
        module.upgradeTiers.Add(new FabricatorModule.FabricatorTier());
        module.upgradeTiers.Add(new FabricatorModule.FabricatorTier());
        fabricator.SetActive(true);
        var blueprint = ScriptableObject.CreateInstance<Fabricateable>();
        blueprint.Cost = 30;
        blueprint.assetGuid = new GUIDUnion(4, 3305);
        var go = new GameObject("FabricatorTerminal");
        go.SetActive(false);
        var terminal = go.AddComponent<Terminal>();
        terminal.Blueprints = new List<Fabricateable> { blueprint };
        var doc = go.AddComponent<UIDocument>();
        doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Fabricator/FabricatorTerminal.uxml");
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<CinemachineVirtualCamera>();
        var ui = go.AddComponent<FabricatorTerminal>();
        ui.UIDoc = doc;
        ui.screen = screen;
        ui.Fabricator = module;
        var localization = new GameObject("Localization");
        localization.SetActive(false);
        ui.Localization = localization.AddComponent<UILocalizationProvider>();
        new GameObject("Fonts").AddComponent<LocalizationFonts>();
        go.SetActive(true);
        Engine.RunFrames(3);
        var button = doc.rootVisualElement.Q("FabricateTab").Q<Button>("BTN_Action");
        module.Socket.InsertImmediate(FabricatorTabsTests.Carryable(blueprint), true);

        ui.OnPrev(default);
        ui.OnPrev(default);
        Click(button);
        Assert.Empty(terminal.BlueprintQueue);

        ui.OnNext(default);
        ui.OnNext(default);
        Click(button);
        Assert.Equal(1, terminal.BlueprintQueue[blueprint]);
        LocalPlayer.Instance = null;
    }

    /// <summary>
    /// Core J19: a GUID-named prefab in the Resources folder is spawned over the network by its
    /// GUID; a GUID that no resource has spawns nothing (null, the pool's error logged).
    /// </summary>
    [Fact]
    public void AResourceAssetIsSpawnedByItsGuidAndAnUnknownGuidGivesNull()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var guid = new GUIDUnion(1000123);
        var prefab = new GameObject("Crate");
        prefab.AddComponent<PhotonView>();
        Resources.Register(guid.ToResourceName(), prefab);

        var crate = ObjectFactory.InstantiateResourceAssetByGUID(guid, new Vector3(1, 2, 3), Quaternion.identity);
        Assert.NotNull(crate);
        Assert.NotSame(prefab, crate);
        Assert.Equal(new Vector3(1, 2, 3), crate.transform.position);
        Assert.True(crate.GetComponent<PhotonView>().ViewID > 0);

        Assert.Null(ObjectFactory.InstantiateResourceAssetByGUID(new GUIDUnion(1000999), Vector3.zero, Quaternion.identity));
    }

    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }
}
