using PlatformAbstractionLayer;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Profile;
using UI;
using UI.Ping;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// A platform invite turned down from its popup (job 7); the ping menu (job 21) from its start:
/// it finds the scanning modules of the player's ship.
/// </summary>
[Collection("Engine")]
public class InvitePingTests
{
    /// <summary>
    /// Job 7: the invite popup's cancel button stays: the sender's lobby is not entered, Photon
    /// does not connect, and the popup closes.
    /// </summary>
    [Fact]
    public void CancellingTheInvitePopupStaysOutOfTheSendersLobby()
    {
        Engine.Reset();
        Main.firstMenuLoaded = false;
        MenuScreenController._isInitialized = false;
        new GameObject("PhotonService").AddComponent<PhotonService>().timeBetweenReconnects = 60f;
        new GameObject("PlatformService").AddComponent<PlatformService>();
        var invite = CreateMenusWithInvitePopup();
        PlatformSession.Init(new InitInfo(true, "Guest", UlwaysOnline: true));
        try
        {
            Engine.RunFrames(100);
            PlatformSession.ReceiveInvite(new UserID("friend"), "lobby-9");
            Assert.True(invite.gameObject.activeSelf);

            using (ClickEvent evt = ClickEvent.GetPooled())
            {
                evt.target = invite.CancelButton;
                invite.CancelButton.SendEvent(evt);
            }
            Engine.RunFrames(10);

            Assert.NotEqual(new LobbyID("lobby-9"), PlatformSession.CurrentLobbyID);
            Assert.False(PhotonNetwork.IsConnected);
            Assert.False(invite.gameObject.activeSelf);
            Assert.Null(MainMenuService.Instance.PendingInvite);
        }
        finally
        {
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
        }
    }

    /// <summary>
    /// The menu scene's screens, each on its own inactive object; the group invite popup has its
    /// layout.
    /// </summary>
    static GroupInvitePopup CreateMenusWithInvitePopup()
    {
        var controller = new GameObject("Menus").AddComponent<MenuScreenController>();
        controller.TitleMenu = Screen<TitleMenu>();
        controller.EscapeMenu = Screen<ConfirmMenuScreen>();
        controller.MatchMakingMenu = Screen<MatchMakingMenu>();
        controller.Codex = Screen<PopupConfirmationScreen>();
        controller.Settings = Screen<SettingsUIPanel>();
        controller.LeavePopup = Screen<ApplyPopup>();
        controller.ConfirmPopup = Screen<ConfirmPopup>();
        controller.GroupInvitePopup = Screen<GroupInvitePopup>();
        controller.EnterJoinCodePopup = Screen<EnterJoinCodePopup>();
        controller.GetJoinCodePopup = Screen<GetJoinCodePopup>();
        controller.ReportCodePopup = Screen<ReportPopup>();
        controller.KeybindPopup = Screen<KeyBindPopup>();
        controller.MessagePopup = Screen<UI.Popup.MessagePopup>();
        controller.NoRoomsAvailablePopup = Screen<NoRoomsAvailablePopup>();
        var invite = (GroupInvitePopup)controller.GroupInvitePopup;
        invite.doc = invite.gameObject.AddComponent<UIDocument>();
        invite.doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Popup/GroupInvitePopup.uxml");
        invite.localization = invite.gameObject.AddComponent<UILocalizationProvider>();
        return invite;
    }

    static T Screen<T>() where T : MenuScreen
    {
        var screenObject = new GameObject(typeof(T).Name);
        screenObject.SetActive(false);
        return screenObject.AddComponent<T>();
    }

    /// <summary>
    /// Job 21: the ping menu starts while the player is signed in but has no ship yet; once the
    /// player's ship spawns with a scanning module, the menu finds it, and what the module's scan
    /// finds is grouped under the ping definition of its kind.
    /// </summary>
    [Fact]
    public void ThePingMenuFindsTheShipsScanningModuleAndGroupsWhatItFinds()
    {
        Engine.Reset();
        PlayFabPlayerManager.Login(true);
        var place = Definition("PING-PLACE");
        var layered = Definition("PING-LAYERED");
        var owned = Definition("PING-OWNED");
        var menuObject = new GameObject("PingMenu");
        menuObject.SetActive(false);
        var menu = menuObject.AddComponent<PingMenu>();
        menu.steer = InputActionReference.Create(new InputAction("Steer"));
        menu.Pings = new[] { Ref(place), Ref(layered), Ref(owned) };
        menuObject.SetActive(true);
        Engine.RunFrames(3);

        var shipObject = new GameObject("PlayerShip");
        shipObject.SetActive(false);
        var controller = shipObject.AddComponent<SpaceshipModuleController>();
        shipObject.AddComponent<PlayerSpaceship>().SpaceshipModuleController = controller;
        var scannerObject = new GameObject("Scanner");
        scannerObject.transform.SetParent(shipObject.transform);
        var flag = scannerObject.AddComponent<DOTweenCenterFlag>();
        var scanner = scannerObject.AddComponent<ScanningModule>();
        shipObject.SetActive(true);
        Engine.RunFrames(3);

        Assert.False(flag.enabled);
        var wreck = new GameObject("Wreck");
        scanner.Ping(new[]
        {
            new PingData { WorldPosition = new Vector3(1f, 2f, 3f) },
            new PingData { GameObject = wreck, IsOwnershipPing = true },
        });
        Assert.Equal(1, menu.targets[place].Count);
        Assert.Equal<object>(new Vector3(1f, 2f, 3f), menu.targets[place].gameObjects[0]);
        Assert.Equal(1, menu.targets[owned].Count);
        Assert.Same(wreck, menu.targets[owned].gameObjects[0]);
        Assert.False(menu.targets.ContainsKey(layered));
    }

    static PingDefinition Definition(string name)
    {
        var definition = ScriptableObject.CreateInstance<PingDefinition>();
        definition.name = name;
        PingDefinitionContainer.Instance.TryRegisterAsset(definition);
        return definition;
    }

    static PingDefinitionRef Ref(PingDefinition definition) => new PingDefinitionRef { guid = GUIDUnion.Parse(definition.name) };
}
