using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using Photon.Realtime;
using UI.Matchmaking;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The main menu's host panel names the hosted game and makes it private, and its join
/// panel lists the server's rooms (ui-code-client-root jobs 3 and 4).
/// </summary>
[Collection("Engine")]
public class MainMenuHostJoinPanelsTests
{
    /// <summary>
    /// From the menu controller's start, the title menu's play button shows the host panel with the
    /// name field and the private toggle in it; a name typed there reaches the room that the start
    /// button creates, and the toggle, left untouched, makes it as private as it shows.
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
            SettingsMenuTests.Click(root.Q<Label>("playButton"));
            VisualElement hostPanel = root.Q("host-panel-container");
            var name = hostPanel.Q<TextField>("lobby-name-field");
            var privateGame = hostPanel.Q<Toggle>("private-game-toggle");
            for (VisualElement shown = name; shown != null; shown = shown.parent)
                Assert.True(shown.IsVisible(), shown.name);
            for (VisualElement shown = privateGame; shown != null; shown = shown.parent)
                Assert.True(shown.IsVisible(), shown.name);

            name.value = "Crew Host";
            bool shownPrivate = privateGame.value;
            SettingsMenuTests.Click(hostPanel.Q<Button>("start-game-button"));
            Engine.RunFrames(5);

            Room room = PhotonNetwork.CurrentRoom;
            Assert.Equal("Crew Host", room?.Name);
            Assert.Equal(!shownPrivate, room.IsVisible);
            Assert.Equal(shownPrivate, room.CustomProperties[RoomVariable.IsPrivate]);
        }
        finally
        {
            Reset();
        }
    }

    /// <summary>
    /// From the menu controller's start, the title menu's join button shows the main menu's join
    /// panel and hides the host panel that its play button showed (and the other way round); the
    /// refresh that opening it starts lists the rooms the server holds in the panel's first sort
    /// (the region sort, with no icon set for the region), each row showing what the room's listing
    /// carries: its players out of its limit and whether it is in the hub; a full room in the hub,
    /// which the in-hub filter hides, is listed as soon as that filter is turned off. After the name
    /// sort the list's quick join, run on the menu's next frame, joins the first; a room closed
    /// while the player was in it is no longer listed once he is back in the join panel.
    /// </summary>
    [Fact]
    public void TheMainMenusJoinPanelListsTheServersRoomsOnOpening()
    {
        var listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        UIDocument document = ConnectedTitleScreen(out MatchMakingMenu menu);
        new GameObject("GameStateMachine").AddComponent<SYSALIN.GameLoopStateMachine.GameStateMachine>();
        new GameObject("GSJoinExternalGame").AddComponent<SYSALIN.GameLoopStateMachine.GameStates.GSJoinExternalGame>();
        var inHub = new ExitGames.Client.Photon.Hashtable { [RoomVariable.inHub] = true };
        PhotonNetwork.NetworkingClient.AddServerRoom("mike", 1, 4, inHub);
        try
        {
            VisualElement root = document.rootVisualElement;
            VisualElement hostPanel = root.Q("host-panel-container");
            VisualElement joinPanel = root.Q("join-panel-container");
            SettingsMenuTests.Click(root.Q<Label>("playButton"));
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            Assert.False(hostPanel.IsVisible());
            SettingsMenuTests.Click(root.Q<Label>("playButton"));
            Assert.False(joinPanel.IsVisible());
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            Assert.True(joinPanel.IsVisible());
            // The refresh is debounced by a second of wall-clock time.
            Engine.RunFrames(3);
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);
            var rows = menu._matchMakingJoinPanel.MatchList.scrollList;
            Assert.Equal(new[] { "alpha", "mike", "zulu" }, rows.SortableData.ConvertAll(room => room.RoomId));

            // The shown list laid out three rows high (no layout engine runs: the test gives it the
            // size).
            rows.Ve.ViewPort.layout = new Rect(0f, 0f, 800f, 150f);
            rows.Ve.layout = new Rect(0f, 0f, 800f, 150f);
            var shown = new List<string>();
            foreach (VisualElement row in rows.Ve.ContentContainer.Children())
                if (!string.IsNullOrEmpty(row.Q<Label>("RoomName").text))
                    shown.Add(string.Join(" ", row.Query<Label>().ToList().ConvertAll(label => label.text)));
            Assert.Equal(new[] { "alpha 1/4 in-mission", "mike 1/4 in-hub", "zulu 1/4 in-mission" }, shown);

            PhotonNetwork.NetworkingClient.AddServerRoom("kilo", 4, 4, inHub);
            Engine.RunFrames(3);
            SettingsMenuTests.Click(joinPanel.Q<Toggle>("only-rooms-in-hub"));
            Assert.Contains("kilo", rows.SortableData.ConvertAll(room => room.RoomId));

            SettingsMenuTests.Click(joinPanel.Q<SortButtonVE>("name-button"));
            SettingsMenuTests.Click(joinPanel.Q<ButtonVE>("list-ui__quick-join"));
            Engine.RunFrames(3);
            Assert.Equal("alpha", PhotonNetwork.CurrentRoom?.Name);

            // Mike's players leave while the player is in alpha; he leaves it and opens the join
            // panel again, whose refresh rejoins the lobby, then refreshes.
            PhotonNetwork.NetworkingClient.RemoveServerRoom("mike");
            PhotonNetwork.LeaveRoom();
            Engine.RunFrames(5);
            SettingsMenuTests.Click(root.Q<Label>("playButton"));
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            Engine.RunFrames(3);
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);
            SettingsMenuTests.Click(joinPanel.Q<Button>("refresh-button"));
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);
            Assert.Equal(new[] { "alpha", "kilo", "zulu" }, rows.SortableData.ConvertAll(room => room.RoomId).OrderBy(id => id));
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(listed);
            Reset();
        }
    }

    /// <summary>
    /// From the title's join button, rooms sorted by name and refreshed after a fourth room has come
    /// to the server keep the name sort, the room count says four, and the next sort locks none.
    /// </summary>
    [Fact]
    public void ARefreshAfterASortKeepsTheSortAndCountsTheRooms()
    {
        var listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        UIDocument document = ConnectedTitleScreen(out MatchMakingMenu menu);
        try
        {
            VisualElement joinPanel = document.rootVisualElement.Q("join-panel-container");
            SettingsMenuTests.Click(document.rootVisualElement.Q<Label>("joinButton"));
            Engine.RunFrames(3);
            SettingsMenuTests.Click(joinPanel.Q<SortButtonVE>("name-button"));
            PhotonNetwork.NetworkingClient.AddServerRoom("bravo", 1, 4);
            Engine.RunFrames(3);

            SettingsMenuTests.Click(joinPanel.Q<Button>("refresh-button"));
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);

            var rows = menu._matchMakingJoinPanel.MatchList.scrollList;
            Assert.Equal(new[] { "alpha", "bravo", "mike", "zulu" }, rows.SortableData.ConvertAll(room => room.RoomId));
            Assert.Equal("(4 Matchmakable Rooms)", joinPanel.Q<Label>("matchmaking-list__rooms").text);
            SettingsMenuTests.Click(joinPanel.Q<SortButtonVE>("players-button"));
            Assert.All(rows.SortableData, room => Assert.Equal(MatchmakingRoom.EActionType.Join, room.Action));
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(listed);
            Reset();
        }
    }

    /// <summary>
    /// The title's join panel lists the rooms in rows; once the join-code prompt has been
    /// opened and cancelled and the list is laid out again, a room that came to the server shows
    /// among the rows after a refresh.
    /// </summary>
    [Fact]
    public void ARoomAddedAfterTheListIsLaidOutAgainShowsAmongTheRows()
    {
        var listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        UIDocument document = ConnectedTitleScreen(out MatchMakingMenu menu);
        try
        {
            VisualElement root = document.rootVisualElement;
            VisualElement joinPanel = root.Q("join-panel-container");
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            Engine.RunFrames(3);
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);
            var rows = menu._matchMakingJoinPanel.MatchList.scrollList;
            rows.Ve.ViewPort.layout = new Rect(0f, 0f, 800f, 200f);
            rows.Ve.layout = new Rect(0f, 0f, 800f, 200f);

            SettingsMenuTests.Click(joinPanel.Q<Button>("join-with-code-button"));
            var prompt = MenuScreenController.Instance.FindScreen<UI.Popup.EnterJoinCodePopup>();
            SettingsMenuTests.Click(prompt.doc.rootVisualElement.Q<Button>("cancel"));
            rows.Ve.layout = new Rect(0f, 0f, 800f, 210f);
            PhotonNetwork.NetworkingClient.AddServerRoom("bravo", 2, 8);
            Engine.RunFrames(3);
            SettingsMenuTests.Click(joinPanel.Q<Button>("refresh-button"));
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);

            var shown = rows.Ve.ContentContainer.Children().Select(row => row.Q<Label>("RoomName").text).ToList();
            Assert.Contains("bravo", shown);
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(listed);
            Reset();
        }
    }

    /// <summary>
    /// The join panel laid out with no room on the server keeps no row; rooms made on the server
    /// then and refreshed get rows of their own, as the new list sets up the rows for its count.
    /// </summary>
    [Fact]
    public void RoomsMadeAfterAnEmptyListIsLaidOutAreAmongTheRows()
    {
        var listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        UIDocument document = ConnectedTitleScreen(out MatchMakingMenu menu, new string[0]);
        try
        {
            VisualElement joinPanel = document.rootVisualElement.Q("join-panel-container");
            SettingsMenuTests.Click(document.rootVisualElement.Q<Label>("joinButton"));
            Engine.RunFrames(3);
            var rows = menu._matchMakingJoinPanel.MatchList.scrollList;
            rows.Ve.ViewPort.layout = new Rect(0f, 0f, 800f, 200f);
            rows.Ve.layout = new Rect(0f, 0f, 800f, 200f);
            Assert.Empty(rows.Ve.ContentContainer.Children());

            foreach (var room in new[] { "zulu", "alpha", "golf" })
                PhotonNetwork.NetworkingClient.AddServerRoom(room, 3, 6);
            Engine.RunFrames(3);
            System.Threading.Thread.Sleep(1100);
            SettingsMenuTests.Click(joinPanel.Q<Button>("refresh-button"));
            System.Threading.Thread.Sleep(1100);
            Engine.RunFrames(3);

            var shown = rows.Ve.ContentContainer.Children().Select(row => row.Q<Label>("RoomName").text).ToList();
            Assert.Equal(new[] { "alpha", "golf", "zulu" }, shown.OrderBy(name => name));
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(listed);
            Reset();
        }
    }

    /// <summary>
    /// With no room on the server, the title's join panel lists none, and its quick join shows the
    /// no-rooms popup with the server's answer.
    /// </summary>
    [Fact]
    public void WithNoRoomOpenTheJoinPanelsQuickJoinShowsTheNoRoomsPopup()
    {
        UIDocument document = TitleScreen(out _);
        new GameObject("PhotonService").AddComponent<PhotonService>().timeBetweenReconnects = 60f;
        try
        {
            PhotonNetwork.ConnectUsingSettings();
            Engine.RunFrames(100);
            SettingsMenuTests.Click(document.rootVisualElement.Q<Label>("joinButton"));
            SettingsMenuTests.Click(document.rootVisualElement.Q<ButtonVE>("list-ui__quick-join"));
            Engine.RunFrames(3);

            var popup = MenuScreenController.Instance.NoRoomsAvailablePopup;
            Assert.Contains(popup, MenuScreenController.Instance._openMenuScreens._screenStack);
            Assert.True(popup.doc.rootVisualElement.visible);
            Assert.Equal("No match found", popup.header.text);
        }
        finally
        {
            Reset();
        }
    }

    /// <summary>
    /// The title screen, on the master server as the boot's connect leaves the client, with the
    /// server holding the rooms zulu, alpha and mike (not yet listed).
    /// </summary>
    static UIDocument ConnectedTitleScreen(out MatchMakingMenu menu, string[] rooms = null)
    {
        UIDocument document = TitleScreen(out menu);
        // The matchmaker subscribes its listener once a process; the engine's reset gave Photon a new client.
        typeof(MatchMaker).GetField("_listener", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        PhotonNetwork.ConnectUsingSettings();
        Engine.RunFrames(100);
        foreach (var room in rooms ?? new[] { "zulu", "alpha", "mike" })
            PhotonNetwork.NetworkingClient.AddServerRoom(room, 1, 4);
        return document;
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
        UIDocument document = MenuStackTests.TitleScreen(controller);
        // The join-code prompt and the no-rooms popup on their layouts, and the room rows on
        // theirs, as the menu scene holds them.
        PopupOnItsLayout((UI.Popup.Popup)controller.EnterJoinCodePopup, "src/UI/Popup/EnterJoinCodePopup.uxml");
        PopupOnItsLayout(controller.NoRoomsAvailablePopup, "src/UI/Popup/NoRoomsAvailablePopup.uxml");
        menu = (MatchMakingMenu)controller.MatchMakingMenu;
        menu.EntryPrefab = VisualTreeAsset.Load("src/UI/Matchmaking/MatchmakingRoomEntry.uxml");
        return document;
    }

    /// <summary>
    /// The popup's document on the given layout, with its localization provider.
    /// </summary>
    internal static void PopupOnItsLayout(UI.Popup.Popup popup, string layout)
    {
        popup.doc = popup.gameObject.AddComponent<UIDocument>();
        popup.doc.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        popup.doc.visualTreeAsset = VisualTreeAsset.Load(layout);
        popup.localization = popup.gameObject.AddComponent<UILocalizationProvider>();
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
