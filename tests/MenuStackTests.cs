using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The title menu and the settings screen as the menu stack opens them
/// (ui-code-client-root jobs 2, 3 and 10).
/// </summary>
[Collection("Engine")]
public class MenuStackTests
{
    /// <summary>
    /// The title screen as a scene holds it (its document with the main menu, the matchmaking
    /// menu with its room row layout and the title menu, inactive until the stack shows it), handed
    /// to the controller, beside the client's game.
    /// </summary>
    internal static UIDocument TitleScreen(MenuScreenController controller)
    {
        new GameObject("Game").AddComponent<Client.Game>();
        var fonts = new GameObject("LocalizationFonts").AddComponent<LocalizationFonts>();
        fonts.specialFontSets = new LocalizationFonts.FontSet[0];
        fonts.defaultFontSets = new LocalizationFonts.FontSet();
        var titleObject = new GameObject("TitleMenu");
        titleObject.SetActive(false);
        var document = titleObject.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/TitleMenu.uxml");
        titleObject.AddComponent<MainMenu>();
        var matchMaking = titleObject.AddComponent<MatchMakingMenu>();
        matchMaking.EntryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>();
        controller.MatchMakingMenu = matchMaking;
        var title = titleObject.AddComponent<TitleMenu>();
        title.UIDoc = document;
        title.TitleMenuServerStatusInfo = new TitleMenuServerStatusInfo();
        controller.TitleMenu = title;
        return document;
    }

    /// <summary>
    /// From the menu controller's start, the title menu opens set up; its settings button opens the
    /// settings screen, where a change is applied and saved and the close button takes it off the
    /// stack; the play button opens the host panel.
    /// </summary>
    [Fact]
    public void TheTitleMenuOpensFromTheStartAndItsSettingsAndPlayButtonsOpenTheirScreens()
    {
        Engine.Reset();
        MenuScreenController._isInitialized = false;
        var controller = TallyEscapeMenuTests.CreateMenus();
        foreach (MenuScreen bare in new[] { controller.TitleMenu, controller.MatchMakingMenu, controller.Settings })
            Object.DestroyImmediate(bare.gameObject);
        UIDocument document = TitleScreen(controller);
        var title = (TitleMenu)controller.TitleMenu;
        var titleObject = title.gameObject;
        controller.Settings = SettingsMenuTests.SettingsScreen();
        try
        {
            Engine.RunFrames(100);
            VisualElement root = document.rootVisualElement;
            SettingsMenuTests.Click(root.Q<Label>("settingsButton"));
            Assert.Same(controller.Settings, controller._openMenuScreens.TopScreen());
            Assert.False(titleObject.activeSelf);

            var panel = (SettingsUIPanel)controller.Settings;
            var music = panel._doc.rootVisualElement.Query<SliderFloatSettingEntryVE>().ToList().Find(r => r.settingName == "MusicVolume");
            music.slider.value = 0.5f;
            SettingsMenuTests.Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));
            Assert.Equal(0.5f, Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsModel>(PlatformServices.SavedFiles[SettingsManager.FILENAME]).MusicVolume);
            SettingsMenuTests.Click(panel._doc.rootVisualElement.Q<Button>("close"));
            Assert.False(panel.gameObject.activeSelf);
            Assert.Same(title, controller._openMenuScreens.TopScreen());
            Assert.True(titleObject.activeSelf);

            VisualElement hostPanel = root.Q("host-panel-container");
            Assert.False(hostPanel.IsVisible());
            SettingsMenuTests.Click(root.Q<Label>("playButton"));
            Assert.True(hostPanel.IsVisible());
        }
        finally
        {
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
            LocalizationFonts.Instance = null;
            Resources.Unregister(GameSettings.DEFAULTS_PATH);
        }
    }
}
