using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay.Chat;
using Photon.Pun;
using UI.Chat;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The settings screen's tabs and the saved display settings (ui-code-client-root jobs
/// 10 and 11), the voice chat's microphone after unmuting and the chat's word censoring (job 14).
/// </summary>
[Collection("Engine")]
public class SettingsMenuTests
{
    /// <summary>
    /// Job 10: every tab of the settings screen shows the rows of its shipped settings, each with
    /// its setting's value.
    /// </summary>
    [Fact]
    public void EachSettingsTabShowsItsRows()
    {
        Engine.Reset();
        var panel = OpenSettings();

        Assert.Equal(new[] { "WordCensoring" }, Rows<Settings_Gameplay>(panel));
        Assert.Equal(new[] { "ShadowQuality", "TextureQuality", "VfxQuality", "VolumetricRendering", "UpscaleKind", "UpscaleQuality", "Ssao", "ScreenMode", "VSync", "TargetFramerate" },
            Rows<Settings_Visual>(panel));
        Assert.Equal(new[] { "MouseSensitivity", "InvertMouse", "GamepadSensitivity", "GamepadInvertLook", "AimAssist" }, Rows<Settings_Controls>(panel));
        Assert.Equal(new[] { "MusicVolume", "SfxVolume", "AmbienceVolume", "VoiceChatVolume", "MissionSpeechVolume", "PlayerEmotesVolume" },
            Rows<Settings_Audio>(panel));
        var rows = panel._doc.rootVisualElement.Query<SettingEntryVE>().ToList();
        Assert.All(rows, row => Assert.NotNull(row.setting));
        Assert.True(rows.OfType<BooleanSettingsEntryVE>().Single(r => r.settingName == "WordCensoring").toggle.value);
        Assert.Equal(1f, rows.OfType<SliderFloatSettingEntryVE>().Single(r => r.settingName == "MusicVolume").slider.value);
        Assert.Equal("#settings_window_mode_fullscreen", rows.OfType<DropdownSettingEntryVE>().Single(r => r.settingName == "ScreenMode").dropdown.value);
        Assert.Equal(60, rows.OfType<SliderIntSettingEntryVE>().Single().slider.value);

        rows.OfType<SliderFloatSettingEntryVE>().Single(r => r.settingName == "MusicVolume").slider.value = 0.5f;
        Assert.True(panel._settingsCopy.HasChanges());
        Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));
        Assert.Equal(0.5f, Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsModel>(PlatformServices.SavedFiles[SettingsManager.FILENAME]).MusicVolume);
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// Job 11: a screen mode chosen on the settings screen and saved is put on the screen when the
    /// settings are loaded at the next start.
    /// </summary>
    [Fact]
    public void ASavedScreenModeIsAppliedAtTheNextStart()
    {
        Engine.Reset();
        var panel = OpenSettings();
        var mode = panel._doc.rootVisualElement.Query<DropdownSettingEntryVE>().ToList().Single(r => r.settingName == "ScreenMode");
        mode.dropdown.value = "#settings_window_mode_windowed";
        Assert.True(panel._settingsCopy.HasChanges());
        Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));
        Engine.RunFrames(2);

        Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
        Routines.RunToEnd(SettingsManager.Instance.Initialize());
        Engine.RunFrames(2);

        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// Job 10: mouse inversion switched on in the controls tab and applied turns the look input
    /// the other way.
    /// </summary>
    [Fact]
    public void AnInvertedMouseAppliedOnTheControlsTabInvertsTheLook()
    {
        Engine.Reset();
        var panel = OpenSettings();
        var invert = panel._doc.rootVisualElement.Query<BooleanSettingsEntryVE>().ToList().Single(r => r.settingName == "InvertMouse");
        Assert.Equal(0.7f, new PlayerSettingsMouseInvertProcessor().Process(0.7f, null));

        invert.toggle.value = true;
        Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));

        Assert.Equal(-0.7f, new PlayerSettingsMouseInvertProcessor().Process(0.7f, null));
        invert.toggle.value = false;
        Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// Job 10: word censoring switched off and a mouse sensitivity raised to 2.5 are
    /// applied; Restore then shows and saves the defaults, which the next load reads back.
    /// </summary>
    [Fact]
    public void RestoreSavesTheDefaultsThatTheNextLoadReads()
    {
        Engine.Reset();
        var panel = OpenSettings();
        var root = panel._doc.rootVisualElement;
        var censoring = root.Query<BooleanSettingsEntryVE>().ToList().Single(r => r.settingName == "WordCensoring");
        censoring.toggle.value = false;
        root.Query<SliderFloatSettingEntryVE>().ToList().Single(r => r.settingName == "MouseSensitivity").slider.value = 2.5f;
        Click(root.Q<Button>("buttonApply"));
        Assert.Equal(new Vector2(2.5f, 2.5f), new PlayerSettingsMouseSensitivityProcessorVec2().Process(Vector2.one, null));

        Click(root.Q<Button>("buttonRestore"));
        Assert.True(censoring.Q<Toggle>().value);
        Routines.RunToEnd(SettingsManager.Instance.Initialize());

        Assert.Equal(Vector2.one, new PlayerSettingsMouseSensitivityProcessorVec2().Process(Vector2.one, null));
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// Job 10: a row made by the tab layout shows its name, and the tooltip controller
    /// puts its setting's tooltip on it.
    /// </summary>
    [Fact]
    public void ALayoutRowShowsItsNameAndItsSettingsTooltip()
    {
        Engine.Reset();
        var row = OpenSettings()._doc.rootVisualElement.Query<SliderIntSettingEntryVE>().ToList().Single();

        Assert.Equal("#settings_target_framerate", row.Q<Label>(className: SettingEntryVE.SETTINGS_LABEL).text);
        Assert.Same(row, row._tooltipManipulator.target);
        Assert.Equal("Frames drawn each second", row._tooltipManipulator.Data.Text);
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// Job 10: a setting's tooltip that names a table entry shows the entry's text.
    /// </summary>
    [Fact]
    public void ASettingsTooltipFromATableShowsTheEntrysText()
    {
        Engine.Reset();
        UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("Settings").AddEntry("TIP_FRAMERATE", "Images drawn each second");
        var panel = SettingsScreen();
        panel.TooltipsList.TooltipsList[0].TooltipText = new DefaultableLocalizedString("Frames drawn each second", new UnityEngine.Localization.LocalizedString("Settings", "TIP_FRAMERATE"));
        panel.gameObject.SetActive(true);
        var row = panel._doc.rootVisualElement.Query<SliderIntSettingEntryVE>().ToList().Single();

        Assert.Equal("Images drawn each second", row._tooltipManipulator.Data.Text);
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// Job 14: after the voice login the microphone has the profile's volume, so unmuting shows
    /// the player unmuted in the room again.
    /// </summary>
    [Fact]
    public void UnmutingAfterAMuteShowsThePlayerUnmutedInTheRoom()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var voip = new GameObject("Voip").AddComponent<VoipBoostrap>();
        Engine.RunFrames(2);

        VoipService.Instance.MuteSelf(true);
        Assert.Equal(true, PhotonNetwork.LocalPlayer.CustomProperties[VivoxPhotonApplier.MICROPHONE_MUTE_PROPERTY]);
        VoipService.Instance.MuteSelf(false);

        Assert.Equal(false, PhotonNetwork.LocalPlayer.CustomProperties[VivoxPhotonApplier.MICROPHONE_MUTE_PROPERTY]);
        Assert.NotEqual(0, voip.adapter.inputVolume);
        VoipService.Instance = null;
    }

    /// <summary>
    /// Job 14: a chat message is shown censored while the word censoring setting is on, and as
    /// written once it is switched off and applied on the settings screen.
    /// </summary>
    [Fact]
    public void ChatTextIsCensoredWhileWordCensoringIsOn()
    {
        Engine.Reset();
        var panel = OpenSettings();
        var chatObject = new GameObject("TextChat");
        chatObject.SetActive(false);
        var chat = chatObject.AddComponent<TextChat>();
        chat.Doc = chatObject.AddComponent<UIDocument>();
        chat.Doc.visualTreeAsset = VisualTreeAsset.Load("src/Gameplay/Chat/TextChat.uxml");
        chat.LogPrefab = VisualTreeAsset.Load("src/UI/Chat/ChatLog.uxml");
        chatObject.SetActive(true);

        TextChat.SendLog(new Gameplay.Chat.Log("Bob", "this is shit"));
        var censoring = panel._doc.rootVisualElement.Query<BooleanSettingsEntryVE>().ToList().Single(r => r.settingName == "WordCensoring");
        censoring.toggle.value = false;
        Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));
        TextChat.SendLog(new Gameplay.Chat.Log("Bob", "this is shit"));

        var shown = chat.Doc.rootVisualElement.Q<ScrollView>("log-view").Query<ChatLogVE>().ToList().Select(row => row.Q<Label>("label").text);
        Assert.Equal(new[] { "this is ****", "this is shit" }, shown);
        censoring.toggle.value = true;
        Click(panel._doc.rootVisualElement.Q<Button>("buttonApply"));
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    static IEnumerable<string> Rows<T>(SettingsUIPanel panel) where T : UI.Settings.Settings
    {
        return panel._settings.OfType<T>().Single().panel.Query<SettingEntryVE>().ToList().Select(row => row.settingName);
    }

    /// <summary>
    /// The settings screen as the menu opens it, with its own layout and tab template, over the
    /// shipped settings.
    /// </summary>
    static SettingsUIPanel OpenSettings()
    {
        var panel = SettingsScreen();
        panel.gameObject.SetActive(true);
        return panel;
    }

    /// <summary>
    /// The settings screen's object, inactive until shown, as the menu scene holds it.
    /// </summary>
    internal static SettingsUIPanel SettingsScreen()
    {
        new GameObject("VolumetricExtras").AddComponent<VolumetricExtras>();
        Resources.Register(GameSettings.DEFAULTS_PATH, ProjectTextAsset("src/UI/Settings/Resources/GameSettings.json"));
        Routines.RunToEnd(SettingsManager.Instance.Initialize());
        Resources.Register("Templates/UI_Settings_Tabs", VisualTreeAsset.Load("src/UI/Settings/Resources/Templates/UI_Settings_Tabs.uxml"));
        var go = new GameObject("Settings");
        go.SetActive(false);
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/Settings/SettingsUIPanel.uxml");
        var panel = go.AddComponent<SettingsUIPanel>();
        panel.leavePopup = new GameObject("ApplyPopup").AddComponent<ApplyPopup>();
        panel.TooltipsList = ScriptableObject.CreateInstance<SettingsTooltipsList>();
        panel.TooltipsList.TooltipsList = new List<SettingsTooltipsList.SettingTooltip>
        {
            new SettingsTooltipsList.SettingTooltip { Key = "TargetFramerate", TooltipText = new DefaultableLocalizedString("Frames drawn each second", null) }
        };
        return panel;
    }

    static TextAsset ProjectTextAsset(string path)
    {
        var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, path)))
            dir = dir.Parent;
        return new TextAsset(File.ReadAllText(Path.Combine(dir.FullName, path)));
    }

    internal static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }
}
