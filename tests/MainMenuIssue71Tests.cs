using System.Collections.Generic;
using System.Reflection;
using Photon.Pun;
using Photon.Realtime;
using UI.Matchmaking;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Issue 71: the main menu's host panel names the hosted game and makes it private, and its join
/// panel lists the server's rooms (ui-code-client-root jobs 3 and 4).
/// </summary>
[Collection("Engine")]
public class MainMenuIssue71Tests
{
    /// <summary>
    /// From the menu controller's start, the title menu's play button shows the host panel with the
    /// name field and the private toggle in it; a name typed there and the toggle set reach the room
    /// that the start button creates.
    /// </summary>
    [Fact]
    public void TheNameAndPrivacySetOnTheHostPanelReachTheCreatedRoom()
    {
        UIDocument document = TitleScreen(out _);
        SceneManager.RegisterScene(GameRoot.NetworkService.HubScene);
        try
        {
            Engine.RunFrames(100);
            VisualElement root = document.rootVisualElement;
            SettingsIssue52Tests.Click(root.Q<Label>("playButton"));
            VisualElement hostPanel = root.Q("host-panel-container");
            var name = hostPanel.Q<TextField>("lobby-name-field");
            var privateGame = hostPanel.Q<Toggle>("private-game-toggle");
            for (VisualElement shown = name; shown != null; shown = shown.parent)
                Assert.True(shown.IsVisible(), shown.name);
            for (VisualElement shown = privateGame; shown != null; shown = shown.parent)
                Assert.True(shown.IsVisible(), shown.name);

            name.value = "Crew Host";
            privateGame.value = true;
            SettingsIssue52Tests.Click(hostPanel.Q<Button>("start-game-button"));
            Engine.RunFrames(5);

            Room room = PhotonNetwork.CurrentRoom;
            Assert.Equal("Crew Host", room?.Name);
            Assert.False(room.IsVisible);
            Assert.Equal(true, room.CustomProperties[RoomVariable.IsPrivate]);
        }
        finally
        {
            Reset();
        }
    }

    /// <summary>
    /// From the menu controller's start, the title menu's join button shows the main menu's join
    /// panel; its refresh button lists the rooms the server holds, and after the name sort the
    /// list's quick join, run on the menu's next frame, joins the first.
    /// </summary>
    [Fact]
    public void TheMainMenusJoinPanelListsTheServersRoomsOnRefresh()
    {
        UIDocument document = TitleScreen(out MatchMakingMenu menu);
        new GameObject("GameStateMachine").AddComponent<SYSALIN.GameLoopStateMachine.GameStateMachine>();
        new GameObject("GSJoinExternalGame").AddComponent<SYSALIN.GameLoopStateMachine.GameStates.GSJoinExternalGame>();
        var listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        // The matchmaker subscribes its listener once a process; the engine's reset gave Photon a new client.
        typeof(MatchMaker).GetField("_listener", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        try
        {
            MatchMaker.matchmakingRooms.Clear();
            // On the master server, as the boot's connect leaves the client.
            PhotonNetwork.ConnectUsingSettings();
            Engine.RunFrames(100);
            foreach (var room in new[] { "zulu", "alpha", "mike" })
                PhotonNetwork.NetworkingClient.AddServerRoom(room, 1, 4);
            VisualElement root = document.rootVisualElement;
            SettingsIssue52Tests.Click(root.Q<Label>("joinButton"));
            VisualElement joinPanel = root.Q("join-panel-container");
            Assert.True(joinPanel.IsVisible());
            Engine.RunFrames(3);

            SettingsIssue52Tests.Click(joinPanel.Q<Button>("refresh-button"));
            // The refresh is debounced by a second of wall-clock time.
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);

            Assert.Equal(new[] { "zulu", "alpha", "mike" },
                menu._matchMakingJoinPanel.MatchList.scrollList.SortableData.ConvertAll(room => room.RoomId));

            SettingsIssue52Tests.Click(joinPanel.Q<SortButtonVE>("name-button"));
            SettingsIssue52Tests.Click(joinPanel.Q<ButtonVE>("list-ui__quick-join"));
            Engine.RunFrames(3);
            Assert.Equal("alpha", PhotonNetwork.CurrentRoom?.Name);
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(listed);
            Reset();
        }
    }

    internal static UIDocument TitleScreen(out MatchMakingMenu menu)
    {
        Engine.Reset();
        MenuScreenController._isInitialized = false;
        MenuScreenManager.TransitionUIController.Left(NavType.MatchmakingHost);
        MenuScreenManager.TransitionUIController.Left(NavType.MatchmakingJoin);
        var controller = TallyEscapeMenuTests.CreateMenus();
        foreach (MenuScreen bare in new[] { controller.TitleMenu, controller.MatchMakingMenu })
            Object.DestroyImmediate(bare.gameObject);
        UIDocument document = MenuStackIssue62Tests.TitleScreen(controller);
        menu = (MatchMakingMenu)controller.MatchMakingMenu;
        return document;
    }

    internal static void Reset()
    {
        MenuScreenController._isInitialized = false;
        Main.firstMenuLoaded = false;
        LocalizationFonts.Instance = null;
        GameStateManager.GameState.Paused = false;
        SceneManager.ClearRegisteredScenes();
    }
}
