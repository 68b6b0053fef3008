using System.Collections.Generic;
using PlatformAbstractionLayer;
using SYSALIN.Profile;
using UI;
using UI.Matchmaking;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Issue 71, UI 4: the join panel's join-with-code prompt and blocked-players window, from the
/// hub's matchmaking terminal and the main menu as their scenes hold them (ui-code-client-root
/// job 4).
/// </summary>
[Collection("Engine")]
public class JoinPanelIssue71Tests
{
    /// <summary>
    /// The terminal's join-with-code button asks for the code; the code typed and answered
    /// reaches the login request as a game code.
    /// </summary>
    [Fact]
    public void ACodeTypedInTheJoinWithCodePromptReachesTheLoginRequest()
    {
        var loginRequest = NetworkController.OnLoginRequest;
        var requests = new List<NetEventArgs>();
        NetworkController.OnLoginRequest = requests.Add;
        MatchmakingTerminal terminal = MatchmakingTerminalIssue71Tests.HubTerminal();
        try
        {
            // The player opens the terminal.
            terminal.terminal.interactClicker.StartClick();
            Engine.RunFrames(3);
            SettingsIssue52Tests.Click(terminal.document.rootVisualElement.Q<Button>("join-with-code-button"));
            UIBase.TextPrompt prompt = UIBase.PendingTextField;
            prompt.Text = "ABC123";
            prompt.OnConfirm();

            Assert.Equal("ABC123", Assert.IsType<NetEventArgs_GameCode>(Assert.Single(requests)).GameCode);
        }
        finally
        {
            MatchmakingTerminalIssue71Tests.Click(1);
            Object.DestroyImmediate(terminal.gameObject);
            NetworkController.OnLoginRequest = loginRequest;
            MatchMaker.matchmakingRooms.Clear();
        }
    }

    /// <summary>
    /// With a player blocked, the main menu's join panel's blocked-players button shows the window
    /// listing that player; a second click hides it.
    /// </summary>
    [Fact]
    public void TheBlockedPlayersButtonShowsTheBlockedPlayersAndASecondClickHidesThem()
    {
        UIDocument document = MainMenuIssue71Tests.TitleScreen(out MatchMakingMenu menu);
        menu.BlockedPlayerPrefab = VisualTreeAsset.Load("src/UI/Matchmaking/BlockedPlayerEntry.uxml");
        try
        {
            Engine.RunFrames(100);
            PlayFabPlayerManager.Login(true);
            PlayerProfile.Instance.PlayerBlockList.BlockPlayer(new BlockedPlayerEntry("PF-JOIN-PANEL-RIVAL", Platform.Windows, new UserID("7657"), "Rival", System.DateTime.UtcNow));
            VisualElement root = document.rootVisualElement;
            SettingsIssue52Tests.Click(root.Q<Label>("joinButton"));
            VisualElement joinPanel = root.Q("join-panel-container");
            VisualElement window = joinPanel.Q("blocked-players-window");

            SettingsIssue52Tests.Click(joinPanel.Q<Button>("show-blocked-players-button"));
            Assert.True(window.visible);
            var listed = window.Q<ScrollView>().Query<PlayerTooltipManipulator>().ToList();
            Assert.Contains(listed, entry => entry.Data.DisplayName == "Rival");

            SettingsIssue52Tests.Click(joinPanel.Q<Button>("show-blocked-players-button"));
            Assert.False(window.visible);
            Assert.Empty(window.Q<ScrollView>().Query<PlayerTooltipManipulator>().ToList());
        }
        finally
        {
            PlayerProfile.Instance.PlayerBlockList.UnblockPlayer("PF-JOIN-PANEL-RIVAL", Platform.Windows, new UserID("7657"));
            MainMenuIssue71Tests.Reset();
        }
    }
}
