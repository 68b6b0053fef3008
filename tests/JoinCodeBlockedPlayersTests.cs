using System.Collections.Generic;
using PlatformAbstractionLayer;
using SYSALIN.Profile;
using UI;
using UI.Matchmaking;
using UI.Popup;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// UI 4: the main menu's join panel's join-with-code prompt and blocked-players window,
/// as the menu scene holds them (ui-code-client-root job 4).
/// </summary>
[Collection("Engine")]
public class JoinCodeBlockedPlayersTests
{
    /// <summary>
    /// The main menu's join panel's join-with-code button shows the join-code prompt with its
    /// title and button; a code too short can't be confirmed, and the code typed and confirmed
    /// reaches the login request as a game code.
    /// </summary>
    [Fact]
    public void ACodeTypedInTheJoinWithCodePromptReachesTheLoginRequest()
    {
        var loginRequest = NetworkController.OnLoginRequest;
        var requests = new List<NetEventArgs>();
        NetworkController.OnLoginRequest = requests.Add;
        UIDocument document = MainMenuHostJoinPanelsTests.TitleScreen(out _);
        try
        {
            Engine.RunFrames(100);
            SettingsMenuTests.Click(document.rootVisualElement.Q<Label>("joinButton"));
            SettingsMenuTests.Click(document.rootVisualElement.Q<Button>("join-with-code-button"));
            var prompt = MenuScreenController.Instance.FindScreen<EnterJoinCodePopup>();
            VisualElement shown = prompt.doc.rootVisualElement;
            Assert.True(shown.visible);
            Assert.Equal("Join Room", shown.Q<Label>("header").text);
            Assert.Equal("Join", prompt.ConfirmButton.text);

            var code = shown.Q<TextField>("TextField");
            Assert.False(prompt.ConfirmButton.enabledSelf);
            code.value = "ABC12";
            SettingsMenuTests.Click(prompt.ConfirmButton);
            Assert.Empty(requests);
            Assert.True(shown.visible);
            code.value = "ABC123";
            SettingsMenuTests.Click(prompt.ConfirmButton);

            Assert.Equal("ABC123", Assert.IsType<NetEventArgs_GameCode>(Assert.Single(requests)).GameCode);
            Assert.False(shown.visible);
        }
        finally
        {
            NetworkController.OnLoginRequest = loginRequest;
            MainMenuHostJoinPanelsTests.Reset();
        }
    }

    /// <summary>
    /// With a player blocked, the main menu's join panel's blocked-players button shows the window
    /// listing that player; a second click hides it.
    /// </summary>
    [Fact]
    public void TheBlockedPlayersButtonShowsTheBlockedPlayersAndASecondClickHidesThem()
    {
        UIDocument document = MainMenuHostJoinPanelsTests.TitleScreen(out MatchMakingMenu menu);
        menu.BlockedPlayerPrefab = VisualTreeAsset.Load("src/UI/Matchmaking/BlockedPlayerEntry.uxml");
        try
        {
            Engine.RunFrames(100);
            PlayFabPlayerManager.Login(true);
            PlayerProfile.Instance.PlayerBlockList.BlockPlayer(new BlockedPlayerEntry("PF-JOIN-PANEL-RIVAL", Platform.Windows, new UserID("7657"), "Rival", System.DateTime.UtcNow));
            VisualElement root = document.rootVisualElement;
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            VisualElement joinPanel = root.Q("join-panel-container");
            VisualElement window = joinPanel.Q("blocked-players-window");

            SettingsMenuTests.Click(joinPanel.Q<Button>("show-blocked-players-button"));
            Assert.True(window.visible);
            var listed = window.Q<ScrollView>().Query<PlayerTooltipManipulator>().ToList();
            Assert.Contains(listed, entry => entry.Data.DisplayName == "Rival");

            SettingsMenuTests.Click(joinPanel.Q<Button>("show-blocked-players-button"));
            Assert.False(window.visible);
            Assert.Empty(window.Q<ScrollView>().Query<PlayerTooltipManipulator>().ToList());
        }
        finally
        {
            PlayerProfile.Instance.PlayerBlockList.UnblockPlayer("PF-JOIN-PANEL-RIVAL", Platform.Windows, new UserID("7657"));
            MainMenuHostJoinPanelsTests.Reset();
        }
    }
}
