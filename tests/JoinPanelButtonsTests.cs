using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The join buttons of the title menu and the main menu open the join panel
/// (ui-code-client-root job 3).
/// </summary>
[Collection("Engine")]
public class JoinPanelButtonsTests
{
    /// <summary>
    /// From the menu controller's start, the title menu's join button shows the join panel and a
    /// second click, or the panel's back button, hides it; the main menu's host and join buttons show
    /// one panel and hide the other.
    /// </summary>
    [Fact]
    public void TheJoinButtonsOpenTheJoinPanelAndTheHostButtonSwitchesBack()
    {
        UIDocument document = MainMenuHostJoinPanelsTests.TitleScreen(out _);
        try
        {
            Engine.RunFrames(100);
            VisualElement root = document.rootVisualElement;
            VisualElement hostPanel = root.Q("host-panel-container");
            VisualElement joinPanel = root.Q("join-panel-container");
            Assert.False(joinPanel.IsVisible());
            Assert.False(hostPanel.IsVisible());

            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            Assert.True(joinPanel.IsVisible());
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            Assert.False(joinPanel.IsVisible());
            SettingsMenuTests.Click(root.Q<Label>("joinButton"));
            SettingsMenuTests.Click(root.Q<Button>("back-button"));
            Assert.False(joinPanel.IsVisible());

            SettingsMenuTests.Click(root.Q<Button>("join-game-button"));
            Assert.True(joinPanel.IsVisible());
            Assert.False(hostPanel.IsVisible());
            SettingsMenuTests.Click(root.Q<Button>("host-game-button"));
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
