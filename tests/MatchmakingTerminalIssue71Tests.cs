using System.Collections.Generic;
using System.Threading;
using Cinemachine;
using Gameplay.Terminals;
using Photon.Pun;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UI;
using UI.Matchmaking;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Issue 71, UI 4: browsing and joining from the hub's matchmaking terminal, as its scene holds it
/// (ui-code-client-root job 4).
/// </summary>
[Collection("Engine")]
public class MatchmakingTerminalIssue71Tests
{
    /// <summary>
    /// The hub room, and the terminal enabled on its layout with its inspector fields set, with the
    /// lobby listing zulu, alpha and mike (in the connected region).
    /// </summary>
    internal static MatchmakingTerminal HubTerminal()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var game = new GameObject("Game").AddComponent<Client.Game>();
        string region = MatchMaker.CurrentRegion.Code;
        var icon = Sprite.Create(new Texture2D(1, 1) { name = region }, new Rect(0, 0, 1, 1), Vector2.zero);
        icon.name = region;
        game.Visuals.RegionIcons.Add(icon);
        MatchMaker.matchmakingRooms.Clear();
        foreach (var name in new[] { "zulu", "alpha", "mike" })
        {
            MatchMaker.matchmakingRooms.Add(new OpponentRoomInfo { RoomUid = name, Players = 1, MaxPlayers = 4, IsOpen = true, ServerRegionCode = region });
        }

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
        terminal.entryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>();
        terminal.roomSettings = new MatchmakingRoomSetup();
        terminal.terminal = screen;
        terminal.tabs = document.rootVisualElement.Q<TabsRibbon>();
        go.SetActive(true);
        Engine.RunFrames(30);
        return terminal;
    }

    /// <summary>
    /// The player uses the terminal: its screen opens, and the refresh that showing the join panel
    /// starts (debounced by a second of wall-clock time) lands.
    /// </summary>
    static void Open(MatchmakingTerminal terminal)
    {
        terminal.terminal.interactClicker.StartClick();
        Thread.Sleep(1100);
        Engine.RunFrames(3);
    }

    static List<string> Rows(MatchmakingTerminal terminal)
    {
        return terminal.matchMakingJoinPanel.MatchList.scrollList.SortableData.ConvertAll(room => room.RoomId);
    }

    /// <summary>
    /// A refresh lists the lobby's rooms, the name sort orders them, the join-with-code button
    /// asks for the code, and the wheel moved down twice then the primary button raises the join
    /// request for the second room.
    /// </summary>
    [Fact]
    public void TheTerminalListsSortsAndJoinsThePickedRoom()
    {
        var loginRequest = NetworkController.OnLoginRequest;
        var requests = new List<NetEventArgs>();
        NetworkController.OnLoginRequest = requests.Add;
        MatchmakingTerminal terminal = HubTerminal();
        VisualElement root = terminal.document.rootVisualElement;
        try
        {
            Open(terminal);
            Assert.Equal(new[] { "zulu", "alpha", "mike" }, Rows(terminal));
            SettingsIssue52Tests.Click(root.Q<SortButtonVE>("name-button"));
            Assert.Equal(new[] { "alpha", "mike", "zulu" }, Rows(terminal));

            SettingsIssue52Tests.Click(root.Q<Button>("join-with-code-button"));
            Assert.Equal("Join Room", UIBase.PendingTextField.Title);

            UIInput.ScrollWheel(-1f);
            UIInput.ScrollWheel(-1f);
            UIInput.ClickButtonOne(Time.time);
            Assert.Equal("mike", Assert.IsType<NetEventArgs_MMCode>(Assert.Single(requests)).RoomName);
        }
        finally
        {
            UIInput.ClickButtonTwo();
            Object.DestroyImmediate(terminal.gameObject);
            NetworkController.OnLoginRequest = loginRequest;
            MatchMaker.matchmakingRooms.Clear();
        }
    }

    /// <summary>
    /// Back at the terminal after closing it once, the blocked-players window closes from its close
    /// button, and the panel's quick join leaves the hub room and joins the open room the server
    /// holds, once, with no error; there, the list's quick join with rooms listed takes the first
    /// one into the join state on the next update.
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
        try
        {
            PhotonNetwork.NetworkingClient.AddServerRoom("zulu", 1, 4);
            Open(terminal);
            UIInput.ClickButtonTwo();
            Open(terminal);
            VisualElement blocked = root.Q("blocked-players-window");
            SettingsIssue52Tests.Click(root.Q<Button>("show-blocked-players-button"));
            SettingsIssue52Tests.Click(blocked.Q<Button>("blocked-players-close-button"));
            Assert.False(blocked.visible);
            SettingsIssue52Tests.Click(root.Q<Button>("quick-join-button"));
            Engine.RunFrames(5);
            Assert.Equal("zulu", PhotonNetwork.CurrentRoom.Name);
            Assert.Empty(errors);

            SettingsIssue52Tests.Click(root.Q<SortButtonVE>("name-button"));
            SettingsIssue52Tests.Click(root.Q<ButtonVE>("list-ui__quick-join"));
            Engine.RunFrame();
            Assert.True(machine.IsInState<GSJoinExternalGame>());
            Assert.Equal("alpha", machine.GetState<GSJoinExternalGame>()._roomToJoin);
        }
        finally
        {
            Application.logMessageReceived -= collect;
            UIInput.ClickButtonTwo();
            Object.DestroyImmediate(terminal.gameObject);
            MatchMaker.matchmakingRooms.Clear();
        }
    }
}
