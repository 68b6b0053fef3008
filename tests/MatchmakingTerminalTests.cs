using System.Collections.Generic;
using System.Threading;
using Cinemachine;
using Gameplay.Terminals;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UI;
using UI.Matchmaking;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// UI 4: browsing and joining from the hub's matchmaking terminal, as its scene holds it
/// (ui-code-client-root job 4).
/// </summary>
[Collection("Engine")]
public class MatchmakingTerminalTests
{
    /// <summary>
    /// The hub room, the client's input manager, and the terminal enabled on its layout with its
    /// inspector fields set, with other players' clients in rooms zulu, alpha and mike on the
    /// server (in the connected region).
    /// </summary>
    internal static MatchmakingTerminal HubTerminal()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        OtherPlayersEnter("zulu", 1);
        OtherPlayersEnter("alpha", 3);
        OtherPlayersEnter("mike", 2);
        return Terminal();
    }

    /// <summary>
    /// The hub scene's game (with the connected region's icon), input manager and terminal,
    /// enabled on its layout with its inspector fields set.
    /// </summary>
    static MatchmakingTerminal Terminal()
    {
        var game = new GameObject("Game").AddComponent<Client.Game>();
        string region = MatchMaker.CurrentRegion.Code;
        var icon = Sprite.Create(new Texture2D(1, 1) { name = region }, new Rect(0, 0, 1, 1), Vector2.zero);
        icon.name = region;
        game.Visuals.RegionIcons.Add(icon);
        new GameObject("InputManager").AddComponent<InputManager>();
        // The scene's menus (it holds the escape menu), with the join-code prompt on its layout.
        MenuScreenController._isInitialized = false;
        MainMenuHostJoinPanelsTests.PopupOnItsLayout((UI.Popup.Popup)TallyEscapeMenuTests.CreateMenus().EnterJoinCodePopup, "src/UI/Popup/EnterJoinCodePopup.uxml");
        var go = new GameObject("MatchmakingTerminal");
        go.SetActive(false);
        go.AddComponent<SignTerminal>();
        var document = go.AddComponent<UIDocument>();
        document.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/Matchmaking/MatchmakingTerminal.uxml");
        document.rootVisualElement.style.display = DisplayStyle.None;
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<CinemachineVirtualCamera>();
        screen.interactClicker = go.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        screen.offlineOverlay = new GameObject("Offline");
        // The prefab wires the clicker's press to the screen.
        screen.interactClicker.buttonPressed.AddListener(screen.OnInteractClicked);
        var terminal = go.AddComponent<MatchmakingTerminal>();
        terminal.document = document;
        terminal.entryPrefab = VisualTreeAsset.Load("src/UI/Matchmaking/MatchmakingRoomEntry.uxml");
        terminal.roomSettings = new MatchmakingRoomSetup();
        terminal.terminal = screen;
        go.SetActive(true);
        Engine.RunFrames(30);
        return terminal;
    }

    /// <summary>
    /// Other players' clients enter the room of this name, one after another: the first makes it
    /// (for 4 players) when the server holds none, the others join it.
    /// </summary>
    static void OtherPlayersEnter(string room, int players)
    {
        for (int i = 0; i < players; i++)
        {
            var client = new LoadBalancingClient();
            client.ConnectUsingSettings(PhotonNetwork.PhotonServerSettings.AppSettings);
            client.Service();
            client.OpJoinOrCreateRoom(new EnterRoomParams { RoomName = room, RoomOptions = new RoomOptions { MaxPlayers = 4 } });
            client.Service();
        }
    }

    /// <summary>
    /// The player uses the terminal: its screen opens, frames run while the refresh that showing
    /// the join panel starts is debounced (a second of wall-clock time), the refresh lands, and the
    /// shown room list is laid out three rows high (no layout engine runs: the test gives it the
    /// size).
    /// </summary>
    static void Open(MatchmakingTerminal terminal)
    {
        terminal.terminal.interactClicker.StartClick();
        Engine.RunFrames(3);
        Thread.Sleep(1100);
        Engine.RunFrames(3);
        var view = terminal.matchMakingJoinPanel.MatchList.scrollList.Ve;
        view.ViewPort.layout = new Rect(0f, 0f, 800f, 150f);
        view.layout = new Rect(0f, 0f, 800f, 150f);
    }

    /// <summary>
    /// The room names the list's rows show, top to bottom.
    /// </summary>
    static List<string> Rows(MatchmakingTerminal terminal)
    {
        var rows = new List<string>();
        foreach (VisualElement row in terminal.matchMakingJoinPanel.MatchList.scrollList.Ve.ContentContainer.Children())
        {
            string name = row.Q<Label>("RoomName").text;
            if (!string.IsNullOrEmpty(name))
            {
                rows.Add(name);
            }
        }
        return rows;
    }

    /// <summary>
    /// The player clicks a mouse button (0 primary, 1 secondary): pressed for a frame, then
    /// released.
    /// </summary>
    internal static void Click(int button)
    {
        Input.SetMouseButton(button, true);
        Engine.RunFrame();
        Input.SetMouseButton(button, false);
        Engine.RunFrame();
    }

    /// <summary>
    /// The player turns the mouse wheel for a frame.
    /// </summary>
    static void Scroll(float delta)
    {
        Input.mouseScrollDelta = new Vector2(0f, delta);
        Engine.RunFrame();
        Input.mouseScrollDelta = Vector2.zero;
    }

    /// <summary>
    /// From inside the hub room, a refresh shows the rooms that other players' clients made as rows
    /// (not the hub room the player is in); a code of no room confirmed in the join-with-code
    /// prompt closes it with no menu left open (none opened in the second the player has been in
    /// the hub) and leaves the player in the hub room; three more players entering zulu while the
    /// terminal is open are heard, so with a filter toggled (the rooms stay listed) the players
    /// sort orders the rooms by their players now; the wheel moved down twice then the primary
    /// button joins the second room.
    /// </summary>
    [Fact]
    public void TheTerminalListsSortsAndJoinsThePickedRoom()
    {
        MatchmakingTerminal terminal = HubTerminal();
        new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        new GameObject("GSJoinExternalGame").AddComponent<GSJoinExternalGame>();
        VisualElement root = terminal.document.rootVisualElement;
        string hub = PhotonNetwork.CurrentRoom.Name;
        try
        {
            Open(terminal);
            Assert.Equal(new[] { "alpha", "mike", "zulu" }, Rows(terminal));
            Engine.RunFrames(60);
            SettingsMenuTests.Click(root.Q<Button>("join-with-code-button"));
            var prompt = MenuScreenController.Instance.FindScreen<UI.Popup.EnterJoinCodePopup>();
            prompt.doc.rootVisualElement.Q<TextField>("TextField").value = "ALPHA1";
            SettingsMenuTests.Click(prompt.ConfirmButton);
            Assert.Equal(0, MenuScreenController.Instance.OpenCount);
            Engine.RunFrames(5);
            Assert.Equal(hub, PhotonNetwork.CurrentRoom?.Name);
            OtherPlayersEnter("zulu", 3);
            Engine.RunFrame();
            SettingsMenuTests.Click(root.Q<Toggle>("PC-only"));
            SettingsMenuTests.Click(root.Q<SortButtonVE>("players-button"));
            Assert.Equal(new[] { "mike", "alpha", "zulu" }, Rows(terminal));

            Scroll(-1f);
            Scroll(-1f);
            Click(0);
            Engine.RunFrames(5);
            Assert.Equal("alpha", PhotonNetwork.CurrentRoom.Name);
        }
        finally
        {
            Click(1);
            Object.DestroyImmediate(terminal.gameObject);
            MatchMaker.matchmakingRooms.Clear();
            MainMenuHostJoinPanelsTests.Reset();
        }
    }

    /// <summary>
    /// In the hub room, once the hub scene is loaded again (the terminal and the room source it made
    /// go with the old scene) and mike's players have left meanwhile, the new scene's terminal lists
    /// the rooms as they are now.
    /// </summary>
    [Fact]
    public void TheTerminalOfAReloadedHubListsNoRoomClosedMeanwhile()
    {
        MatchmakingTerminal terminal = HubTerminal();
        try
        {
            Open(terminal);
            Assert.Equal(new[] { "alpha", "mike", "zulu" }, Rows(terminal));
            Click(1);
            SceneManager.RegisterScene("Hub");
            SceneManager.LoadScene("Hub");
            Engine.RunFrames(3);
            PhotonNetwork.NetworkingClient.RemoveServerRoom("mike");
            terminal = Terminal();
            Open(terminal);
            Assert.Equal(new[] { "alpha", "zulu" }, Rows(terminal));
        }
        finally
        {
            Click(1);
            SceneManager.ClearRegisteredScenes();
            MatchMaker.matchmakingRooms.Clear();
        }
    }

    /// <summary>
    /// With every room on the server full and none listed, the list's quick join takes the player
    /// back to the hub room. Back at the terminal after closing it once, the blocked-players window
    /// closes from its close button, and with no room listed (zulu has room again) the list's quick
    /// join leaves the hub room and joins the first open room the server holds (zulu), once, with
    /// no error; there, the list's quick join with rooms listed takes the first one into the join
    /// state on the next update.
    /// </summary>
    [Fact]
    public void QuickJoinFromTheHubReachesARoomAndTheListsQuickJoinRunsOnTheNextUpdate()
    {
        MatchmakingTerminal terminal = HubTerminal();
        VisualElement root = terminal.document.rootVisualElement;
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        new GameObject("GSJoinExternalGame").AddComponent<GSJoinExternalGame>();
        var errors = new List<string>();
        Application.LogCallback collect = (condition, stackTrace, type) =>
        {
            if (type == LogType.Error)
            {
                errors.Add(condition);
            }
        };
        Application.logMessageReceived += collect;
        // With no room listed, a refresh and the list's quick join.
        void QuickJoinWithNoRoomListed()
        {
            MatchMaker.matchmakingRooms.Clear();
            SettingsMenuTests.Click(root.Q<Button>("refresh-button"));
            Thread.Sleep(1100);
            Engine.RunFrames(3);
            SettingsMenuTests.Click(root.Q<ButtonVE>("list-ui__quick-join"));
            Engine.RunFrames(5);
        }
        try
        {
            Open(terminal);
            string hub = PhotonNetwork.CurrentRoom.Name;
            List<OpponentRoomInfo> listed = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
            foreach (string room in new[] { "zulu", "alpha", "mike" })
                PhotonNetwork.NetworkingClient.AddServerRoom(room, 4, 4);
            Engine.RunFrame();
            QuickJoinWithNoRoomListed();
            Assert.Equal(hub, PhotonNetwork.CurrentRoom?.Name);
            PhotonNetwork.NetworkingClient.AddServerRoom("zulu", 1, 4);

            Click(1);
            Open(terminal);
            VisualElement blocked = root.Q("blocked-players-window");
            SettingsMenuTests.Click(root.Q<Button>("show-blocked-players-button"));
            SettingsMenuTests.Click(blocked.Q<Button>("blocked-players-close-button"));
            Assert.False(blocked.visible);
            // With no room listed, the list's quick join is the matchmaker's: once, however often
            // the terminal was opened.
            QuickJoinWithNoRoomListed();
            Assert.Equal("zulu", PhotonNetwork.CurrentRoom.Name);
            Assert.Empty(errors);

            MatchMaker.matchmakingRooms.AddRange(listed);
            Click(1);
            Open(terminal);
            SettingsMenuTests.Click(root.Q<SortButtonVE>("name-button"));
            SettingsMenuTests.Click(root.Q<ButtonVE>("list-ui__quick-join"));
            Engine.RunFrame();
            Assert.True(machine.IsInState<GSJoinExternalGame>());
            Assert.Equal("alpha", machine.GetState<GSJoinExternalGame>()._roomToJoin);
        }
        finally
        {
            Application.logMessageReceived -= collect;
            Click(1);
            Object.DestroyImmediate(terminal.gameObject);
            MatchMaker.matchmakingRooms.Clear();
            MainMenuHostJoinPanelsTests.Reset();
        }
    }
}
