using Gameplay.Terminals;
using UI.PersonalLoadout;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Issue 71: the personal loadout terminal's emotes panel on leaving the terminal
/// (ui-code-client-root job 34).
/// </summary>
[Collection("Engine")]
public class LoadoutIssue71Tests
{
    /// <summary>
    /// The player opens the loadout terminal and its emotes panel, then leaves the terminal: the
    /// terminal screen's close hides the emotes panel and unselects its toggle.
    /// </summary>
    [Fact]
    public void LeavingTheLoadoutTerminalHidesItsOpenEmotesPanel()
    {
        Engine.Reset();
        var go = new GameObject("LoadoutTerminal");
        go.SetActive(false);
        var document = go.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/PersonalLoadout/PersonalLoadoutTerminal.uxml");
        document.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        document.rootVisualElement.style.display = DisplayStyle.None;
        go.AddComponent<UI.Core.Audio.UIAudioProvider>();
        go.AddComponent<RewardExpBar>().OpenLogBookBtn = go.AddComponent<UnityEngine.UI.Button>();
        // The render camera sits on the terminal's object, whose entering and leaving switch it.
        go.AddComponent<Camera>();
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        var terminal = go.AddComponent<PersonalLoadoutTerminal>();
        terminal.UnlockItemPrefab = VisualTreeAsset.Load("src/UI/PersonalLoadout/LoadoutItem.uxml");
        terminal.TerminalScreen = screen;
        terminal.CharacterRendererPrefab = new GameObject("Character");
        terminal.CharacterRendererPrefab.AddComponent<Animator>();
        go.SetActive(true);
        Engine.RunFrames(3);

        screen.OnInteractClicked();
        Engine.RunFrames(60);
        using (ClickEvent click = ClickEvent.GetPooled())
        {
            click.target = terminal.emotesPanelToggle;
            terminal.emotesPanelToggle.SendEvent(click);
        }
        Assert.Equal(DisplayStyle.Flex, terminal.emotesPanel.style.display.value);
        screen.OnInteractClicked();
        Engine.RunFrames(60);

        Assert.False(screen.isActive);
        Assert.Equal(DisplayStyle.None, terminal.emotesPanel.style.display.value);
        Assert.False(terminal.emotesPanelToggle.Selected);
    }

    /// <summary>
    /// Opening the ship loadout terminal's screen enters its UI, which shows the terminal's
    /// document (its root, taken from the document at Start).
    /// </summary>
    [Fact]
    public void OpeningTheShipLoadoutTerminalShowsItsDocument()
    {
        Engine.Reset();
        var go = new GameObject("ShipLoadoutTerminal");
        go.SetActive(false);
        var document = go.AddComponent<UIDocument>();
        document.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        document.rootVisualElement.style.display = DisplayStyle.None;
        go.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        var terminal = go.AddComponent<UI.ShipLoadoutTerminal.ShipLoadoutTerminal>();
        terminal.localizationProvider = go.AddComponent<UILocalizationProvider>();
        go.SetActive(true);
        Engine.RunFrames(3);

        screen.OnInteractClicked();
        Engine.RunFrames(60);

        Assert.True(screen.isActive);
        Assert.Equal(DisplayStyle.Flex, document.rootVisualElement.style.display.value);
    }
}
