/*
 * Exercises the title screen and the menu stack through their own components. The first test saves
 * a profile holding 400 XP and signs out. It then builds the title menu from its UXML asset on an
 * inactive object, wires in the news listing and menus, and checks the rendered tree after one
 * frame. The second test fills every screen slot of a MenuScreenController with an inactive
 * screen, then steps frames to watch the stack open, hide and reopen screens. Static state
 * (profile, login, fonts, the initialization flag) is reset in finally blocks so later tests in
 * the shared collection start clean.
 */
using SYSALIN.Profile;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The menu screens that came in last (ui-code-client-root job 2, the title screen, and job 5,
/// the menu stack).
/// </summary>
[Collection("Engine")]
public class MenuFilesTests
{
    /// <summary>
    /// Job 2, title screen: the title menu, once shown, signs the player in and loads the saved
    /// profile, the XP bar spans the player's level from the profile's XP, the server status shows
    /// connected with the matchmaking start enabled, the news slots take the listing's news in turn,
    /// and the play label opens the host panel.
    /// </summary>
    [Fact]
    public void TheTitleMenuSignsInShowsTheLevelAndServerStatusAndItsPlayLabelOpensTheHostPanel()
    {
        Engine.Reset();
        // Clearing the instance and resetting the loader gives a fresh profile, so the 400 XP
        // added below is all the profile holds.
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        // Signs in and runs one frame so the profile is loaded before any XP is added.
        PlayFabPlayerManager.Login(true);
        Engine.RunFrames(1);
        // The XP is claimed and OnQuit is called before logging out, so the title menu finds this
        // profile when it signs in again.
        PlayerProfile.PlayerData.AddXp(400);
        PlayerProfile.PlayerData.ClaimPendingXp();
        PlayerProfile.instance.OnQuit();
        PlayFabPlayerManager.Logout();

        var fonts = new GameObject("LocalizationFonts").AddComponent<LocalizationFonts>();
        // An empty special-font list plus one default set let LocalizationFonts start without any
        // font assets.
        fonts.specialFontSets = new LocalizationFonts.FontSet[0];
        fonts.defaultFontSets = new LocalizationFonts.FontSet();
        var news = new GameObject("News").AddComponent<Client.Player.Interactions.OnlineNewsListing>();
        // Two news items feed three news slots in turn, so the third slot repeats the first:
        // PATCH, EVENT, PATCH.
        news.DefaultNews1 = NewsAsset("NEWS_PATCH");
        news.DefaultNews2 = NewsAsset("NEWS_EVENT");
        // One frame lets the listing and fonts start before the menu is built.
        Engine.RunFrames(1);
        new GameObject("Game").AddComponent<Client.Game>();
        var menuObject = new GameObject("TitleMenu");
        // The menu stays inactive until the document, menus and listing are assigned, so its
        // components first run with every reference set.
        menuObject.SetActive(false);
        var document = menuObject.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/TitleMenu.uxml");
        var mainMenu = menuObject.AddComponent<MainMenu>();
        var matchMaking = menuObject.AddComponent<MatchMakingMenu>();
        matchMaking.EntryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>();
        var title = menuObject.AddComponent<TitleMenu>();
        title.UIDoc = document;
        title.TitleMenuServerStatusInfo = new TitleMenuServerStatusInfo();
        title._mainMenu = mainMenu;
        title._matchMakingMenu = matchMaking;
        title.OnlineNewsListing = news;
        menuObject.SetActive(true);
        try
        {
            // One frame of the active menu covers sign-in, loading the profile and filling the
            // tree.
            Engine.RunFrames(1);

            Assert.True(PlayFabPlayerManager.IsLoggedIn);
            VisualElement root = document.rootVisualElement;
            var xpBar = root.Q<ProgressBar>("xpBar");
            // The asserted bar runs from 344 to 417, the span of level 11 toward level 12. The
            // profile's 400 XP sits between those ends.
            Assert.Equal(344f, xpBar.lowValue);
            Assert.Equal(417f, xpBar.highValue);
            Assert.Equal(400f, xpBar.value);
            Assert.Equal("11", root.Q<Label>("currLevelLabel").text);
            Assert.Equal("12", root.Q<Label>("nextLevelLabel").text);

            // Connection dot 1 marked online, the CONNECTED label and an enabled start button
            // together make up the connected server status.
            Assert.True(root.Q("connection-strength__1").ClassListContains("dot-status-online"));
            Assert.Equal("CONNECTED", root.Q<Label>("serverInfoLabel").text);
            Assert.True(root.Q<Button>("start-game-button").enabledSelf);

            Assert.Equal(new[] { "NEWS_PATCH", "NEWS_EVENT", "NEWS_PATCH" },
                root.Q("NewsRoot").Query<Label>("NewsTitle").ToList().ConvertAll(label => label.text));

            VisualElement hostPanel = root.Q("host-panel-container");
            // The panel is hidden first, so its being visible afterwards can only come from the
            // click.
            hostPanel.SetVisible(false);
            // The pooled event goes back to the pool when the using block ends. Its target is set
            // to the play label it is sent to.
            using (ClickEvent evt = ClickEvent.GetPooled())
            {
                evt.target = root.Q<Label>("playButton");
                root.Q<Label>("playButton").SendEvent(evt);
            }

            Assert.True(hostPanel.IsVisible());
            // Besides showing the panel, the click must record navigation to the matchmaking host
            // screen.
            Assert.True(MenuScreenManager.TransitionUIController.HasNavigatedTo(NavType.MatchmakingHost));
        }
        finally
        {
            // Destroys the menu and fonts and clears the login, profile and font statics, so later
            // tests sign in and load fonts afresh.
            Object.Destroy(menuObject);
            Object.Destroy(fonts.gameObject);
            LocalizationFonts.Instance = null;
            PlayFabPlayerManager.Logout();
            PlayerProfileLoader.ResetProfile();
            PlayerProfile.instance = null;
        }
    }

    /// <summary>
    /// Job 5, menu stack: with nothing opened in its first 1.5 s the controller opens the title
    /// menu; a popup hides the screen under it, closing it shows that screen again, and closing the
    /// last screen reopens the title menu. The uGUI toggled with the menus follows the stack.
    /// </summary>
    [Fact]
    public void TheMenuStackOpensTheTitleMenuHidesWhatIsUnderAPopupAndReopensTheTitleWhenEmptied()
    {
        Engine.Reset();
        // The initialization flag is static, so it is cleared before and after the test; each
        // controller then starts from scratch.
        MenuScreenController._isInitialized = false;
        var controller = new GameObject("Menus").AddComponent<MenuScreenController>();
        // Every slot gets its own inactive screen from Screen<T>, so a screen that is active in
        // the assertions is one the controller opened.
        controller.TitleMenu = Screen<TitleMenu>();
        controller.EscapeMenu = Screen<ConfirmMenuScreen>();
        controller.MatchMakingMenu = Screen<MatchMakingMenu>();
        controller.Codex = Screen<PopupConfirmationScreen>();
        controller.Settings = Screen<SettingsUIPanel>();
        controller.LeavePopup = Screen<ApplyPopup>();
        controller.ConfirmPopup = Screen<ConfirmPopup>();
        controller.GroupInvitePopup = Screen<GroupInvitePopup>();
        controller.EnterJoinCodePopup = Screen<EnterJoinCodePopup>();
        controller.GetJoinCodePopup = Screen<GetJoinCodePopup>();
        controller.ReportCodePopup = Screen<ReportPopup>();
        controller.KeybindPopup = Screen<KeyBindPopup>();
        controller.MessagePopup = Screen<UI.Popup.MessagePopup>();
        controller.NoRoomsAvailablePopup = Screen<NoRoomsAvailablePopup>();
        var hud = new GameObject("HudCanvas");
        hud.AddComponent<CanvasGroup>();
        var toggle = hud.AddComponent<ToggleUGUIWithMenuScreenController>();
        try
        {
            // After 30 frames nothing is open yet and the toggled canvas group is fully
            // transparent.
            Engine.RunFrames(30);
            Assert.Equal(0, controller.OpenCount);
            Assert.Equal(0f, toggle._canvasGroup.alpha);

            // After 120 frames in all, the wait has passed and the controller has opened the title
            // menu on its own. The canvas group follows at alpha 1.
            Engine.RunFrames(90);
            Assert.Equal(1, controller.OpenCount);
            Assert.True(controller.TitleMenu.gameObject.activeSelf);
            Assert.Equal(1f, toggle._canvasGroup.alpha);

            // Opening a popup on top hides the title underneath it.
            controller.Open<GetJoinCodePopup>();
            Assert.False(controller.TitleMenu.gameObject.activeSelf);
            Assert.True(controller.GetJoinCodePopup.gameObject.activeSelf);

            // Closing the popup hides it and shows the title again.
            controller.CloseTop();
            Assert.False(controller.GetJoinCodePopup.gameObject.activeSelf);
            Assert.True(controller.TitleMenu.gameObject.activeSelf);

            // Closing the last screen empties the stack, and the controller reopens the title at
            // once, so the count stays 1.
            controller.CloseTop();
            Assert.Equal(1, controller.OpenCount);
            Assert.True(controller.TitleMenu.gameObject.activeSelf);
        }
        finally
        {
            MenuScreenController._isInitialized = false;
        }
    }

    /// <summary>
    /// Makes a news item whose header text is the given title, which is what the title screen's
    /// NewsTitle labels show. The two defaultable strings are created before their texts are set.
    /// </summary>
    private static Client.Player.Interactions.NewsContextInfo NewsAsset(string title)
    {
        var asset = ScriptableObject.CreateInstance<Client.Player.Interactions.NewsContextInfo>();
        asset.headerTextDefaultable = new DefaultableLocalizedString();
        asset.bodyTextDefaultable = new DefaultableLocalizedString();
        asset.HeaderText = title;
        asset.BodyText = title + "_BODY";
        asset.Link = "https://news.example/" + title;
        asset.lang = "US";
        return asset;
    }

    /// <summary>
    /// Adds the screen component to a new inactive object named after its type, so the screen stays
    /// idle until the controller activates it.
    /// </summary>
    private static T Screen<T>() where T : MenuScreen
    {
        var screenObject = new GameObject(typeof(T).Name);
        screenObject.SetActive(false);
        return screenObject.AddComponent<T>();
    }
}
