using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Issue 67: the join buttons of the title menu and the main menu open the join panel
/// (ui-code-client-root job 3).
/// </summary>
[Collection("Engine")]
public class JoinPanelIssue67Tests
{
    /// <summary>
    /// From the menu controller's start, the title menu's join button shows the join panel and a
    /// second click, or the panel's back button, hides it; the main menu's host and join buttons show
    /// one panel and hide the other.
    /// </summary>
    [Fact]
    public void TheJoinButtonsOpenTheJoinPanelAndTheHostButtonSwitchesBack()
    {
        UIDocument document = MainMenuIssue71Tests.TitleScreen(out _);
        try
        {
            Engine.RunFrames(100);
            VisualElement root = document.rootVisualElement;
            VisualElement hostPanel = root.Q("host-panel-container");
            VisualElement joinPanel = root.Q("join-panel-container");
            Assert.False(joinPanel.IsVisible());
            Assert.False(hostPanel.IsVisible());

            SettingsIssue52Tests.Click(root.Q<Label>("joinButton"));
            Assert.True(joinPanel.IsVisible());
            SettingsIssue52Tests.Click(root.Q<Label>("joinButton"));
            Assert.False(joinPanel.IsVisible());
            SettingsIssue52Tests.Click(root.Q<Label>("joinButton"));
            SettingsIssue52Tests.Click(root.Q<Button>("back-button"));
            Assert.False(joinPanel.IsVisible());

            SettingsIssue52Tests.Click(root.Q<Button>("join-game-button"));
            Assert.True(joinPanel.IsVisible());
            Assert.False(hostPanel.IsVisible());
            SettingsIssue52Tests.Click(root.Q<Button>("host-game-button"));
            Assert.True(hostPanel.IsVisible());
            Assert.False(joinPanel.IsVisible());
        }
        finally
        {
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
            LocalizationFonts.Instance = null;
        }
    }
}
