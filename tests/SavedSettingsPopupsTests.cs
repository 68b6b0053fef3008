using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UI.Popup;
using UI.Settings;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// ui-code-client-root leftovers: settings loaded back at the start (job 10), the logged-in player
/// set at sign-in, the VFX detail switcher driven by the applied settings (job 11), the menu popups
/// (job 5).
/// </summary>
[Collection("Engine")]
public class SavedSettingsPopupsTests
{
    /// <summary>
    /// Each reset of the engine starts on a fresh machine: the platform's saved user files go with
    /// it, so no test reads what another saved.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void ForgetSavedFilesOnReset()
    {
        Engine.Resetting += ((Dictionary<string, string>)PlatformServices.SavedFiles).Clear;
    }

    /// <summary>
    /// Job 10: the services start the settings; a choice saved to Settings.json is back in the
    /// settings at the next start, and a start with no file keeps the defaults.
    /// </summary>
    [Fact]
    public void SettingsSavedToTheFileComeBackAtTheNextStart()
    {
        Engine.Reset();
        Object.DontDestroyOnLoad(new GameObject("PostFx", typeof(VolumetricExtras)));
        StartServices();
        Assert.True(SettingsManager.IsRunning);
        Assert.Equal(2, Shadows().Index);

        Shadows().Index = 3;
        SettingsManager.CurrentSettings.Audio.MusicVolumeSetting.Power = 0.33f;
        SettingsManager.Save();
        Engine.RunFrames(2);

        Object.Destroy(SYSALIN.Services.Instance.gameObject);
        StartServices();
        Assert.Equal(3, Shadows().Index);
        Assert.Equal(0.33f, SettingsManager.CurrentSettings.Audio.MusicVolumeSetting.Power, 4);
        Assert.False(SettingsManager.CurrentSettings.HasChanges);

    }

    /// <summary>
    /// Signing in (the profile loader's Awake) sets the logged-in player, so a lootbox screen opened
    /// afterwards begins its skip interaction at Start and ends it when destroyed.
    /// </summary>
    [Fact]
    public void SignInGivesTheLootboxScreenThePlayerWhoseSkipInteractionItHolds()
    {
        Engine.Reset();
        SYSALIN.Profile.PlayFabPlayerManager.Logout();
        Assert.Null(GameSettings.LoggedInPlayer);
        new GameObject("ProfileLoader").AddComponent<SYSALIN.Profile.PlayerProfileLoader>();
        var menus = new GameObject("UserDataMenu").AddComponent<UserDataMenuController>();
        menus.HoldToSkip = ScriptableObject.CreateInstance<UnityEngine.InputSystem.InputActionReference>();
        menus.HoldToSkip.Set(new UnityEngine.InputSystem.InputAction("HoldToSkip"));

        var screen = new GameObject("LootBoxOpen");
        screen.SetActive(false);
        var display = screen.AddComponent<LootboxRewardDisplay>();
        display.Doc = screen.AddComponent<UnityEngine.UIElements.UIDocument>();
        display.Doc.visualTreeAsset = UnityEngine.UIElements.VisualTreeAsset.Load("src/LootboxRewardDisplay.uxml");
        display.animator = new GameObject("LootboxAnimator").AddComponent<SYSALIN.Rewards.RewardItemLootBoxAnimator>();
        display.SkipInteractionInfo = ScriptableObject.CreateInstance<Client.Player.Interactions.InteractionInfo>();
        screen.SetActive(true);
        Engine.RunFrames(2);

        var interaction = GameSettings.LoggedInPlayer.Interaction;
        Assert.Same(display.SkipInteractionInfo, interaction.Current);

        Object.Destroy(screen);
        Engine.RunFrames(1);
        Assert.Null(interaction.Current);
    }

    /// <summary>
    /// Job 11: applying the settings tells the VFX detail switcher of the chosen VFX quality, and it
    /// shows only the object of that level.
    /// </summary>
    [Fact]
    public void AppliedVfxQualityShowsOnlyTheSwitchersObjectOfThatLevel()
    {
        Engine.Reset();
        Object.DontDestroyOnLoad(new GameObject("PostFx", typeof(VolumetricExtras)));
        StartServices();
        var high = new GameObject("high");
        var mid = new GameObject("mid");
        var low = new GameObject("low");
        var switcher = new GameObject("switch").AddComponent<BehaviourTreeComponents.GameObjectSwitchOnVFXDetailChanged>();
        switcher.highQualityTarget = high;
        switcher.midQualityTarget = mid;
        switcher.lowQualityTarget = low;
        switcher.triggerTargets = new BehaviourTreeComponents.BehaviourTreeBase[] { switcher };
        Engine.RunFrames(1);
        var vfx = SettingsManager.CurrentSettings.Graphics.Settings.OfType<SettingVFXQuality>().Single().GetSetting<StringListSetting>();

        vfx.Index = 0;
        SettingsManager.ApplySettings();
        Assert.Equal(new[] { false, false, true }, new[] { high.activeSelf, mid.activeSelf, low.activeSelf });

        vfx.Index = 1;
        SettingsManager.ApplySettings();
        Assert.Equal(new[] { false, true, false }, new[] { high.activeSelf, mid.activeSelf, low.activeSelf });

        vfx.Index = 2;
        SettingsManager.ApplySettings();
        Assert.Equal(new[] { true, false, false }, new[] { high.activeSelf, mid.activeSelf, low.activeSelf });
    }

    /// <summary>
    /// Job 5: the menu's group-invite, confirmation and message popups open with their own
    /// layouts; the confirm button answers the accept (or close) callback and the cancel button the
    /// cancel one, and each closes the popup and hands the game input back.
    /// </summary>
    [Fact]
    public void TheMenuPopupsOpenWithTheirLayoutsAndTheirButtonsAnswer()
    {
        Engine.Reset();
        MenuScreenController._isInitialized = false;
        var controller = CreateMenus();
        var invite = WithLayout((GroupInvitePopup)controller.GroupInvitePopup, "src/UI/Popup/GroupInvitePopup.uxml");
        var confirm = WithLayout((ConfirmPopup)controller.ConfirmPopup, "src/UI/Popup/ConfirmPopup.uxml");
        var message = WithLayout(controller.MessagePopup, "src/UI/Popup/MessagePopup.uxml");
        Engine.RunFrames(2);
        try
        {
            var answers = new List<string>();
            controller.ShowGroupInvitePopup("Invite", "Join Ann?", () => answers.Add("join"), () => answers.Add("stay"));
            Assert.Equal("Join Ann?", invite.BodyLabel.text);
            Assert.Same(invite, GameInput.overrideControl);
            Click(invite.ConfirmButton);
            Assert.Equal(new[] { "join" }, answers);
            Assert.Null(GameInput.overrideControl);

            controller.ShowConfirmationPopup("Leave", "Leave the run?", () => answers.Add("leave"), () => answers.Add("keep"));
            Assert.Equal("Leave", confirm.Header.text);
            Click(confirm.CancelButton);
            Assert.Equal(new[] { "join", "keep" }, answers);
            Assert.Null(GameInput.overrideControl);

            controller.ShowMessagePopup("Kicked", "The host removed you.", () => answers.Add("closed"));
            Assert.Equal("The host removed you.", message.bodyLabel.text);
            Click(message.confirm);
            Assert.Equal(new[] { "join", "keep", "closed" }, answers);
            Assert.Null(GameInput.overrideControl);
        }
        finally
        {
            MenuScreenController._isInitialized = false;
        }
    }

    static T WithLayout<T>(T popup, string layout) where T : Popup
    {
        popup.doc = popup.gameObject.AddComponent<UIDocument>();
        popup.doc.visualTreeAsset = VisualTreeAsset.Load(layout);
        popup.localization = popup.gameObject.AddComponent<UILocalizationProvider>();
        return popup;
    }

    /// <summary>
    /// The menu screens the menu scene holds, each on its own inactive object.
    /// </summary>
    static MenuScreenController CreateMenus()
    {
        var controller = new GameObject("Menus").AddComponent<MenuScreenController>();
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
        return controller;
    }

    static T Screen<T>() where T : MenuScreen
    {
        var screenObject = new GameObject(typeof(T).Name);
        screenObject.SetActive(false);
        return screenObject.AddComponent<T>();
    }

    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    static StringListSetting Shadows() =>
        SettingsManager.CurrentSettings.Graphics.Settings.OfType<SettingShadowQuality>().Single().GetSetting<StringListSetting>();

    /// <summary>
    /// The boot scene as the program starts it, with the shipped settings: Services starts every
    /// service, then loads scene 1.
    /// </summary>
    static void StartServices()
    {
        Resources.Register(GameSettings.DEFAULTS_PATH, ProjectTextAsset("src/UI/Settings/Resources/GameSettings.json"));
        SYSALIN.Services.IsInitialized = false;
        SceneManager.RegisterBuildScene(0, "Boot", () => new GameObject("Services").AddComponent<SYSALIN.Services>());
        SceneManager.RegisterBuildScene(1, "Main");
        SceneManager.LoadScene(0);
        Engine.RunFrames(20);
    }

    /// <summary>
    /// A text file of the project as the engine imports it, found from the test's folder up.
    /// </summary>
    static TextAsset ProjectTextAsset(string path)
    {
        var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, path)))
            dir = dir.Parent;
        return new TextAsset(File.ReadAllText(Path.Combine(dir.FullName, path)));
    }
}
